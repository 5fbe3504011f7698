/*
 * Writes log messages to a file and, while LogToConsoleToo is set, echoes each one to the Unity
 * console behind a bracketed tag. The constructor opens the writer with AutoFlush and immediately
 * writes a start banner. Close writes an end banner, flushes, closes and nulls the writer, so
 * later calls to Close, and the finalizer, skip it. In XML mode the start banner opens a Log
 * element, messages are written between as plain lines, and the end banner closes the element.
 */
using System;
using System.IO;

namespace Lift
{
    public class FileLog
    {
        public enum FileCreationRule
        {
            OverwriteExistingFile,
            AppendToExistingFile
        }

        public enum FileLogType
        {
            TextFile,
            XmlFile
        }

        private string _consoleTag;
        private StreamWriter _logFile;
        private FileLogType _logType = FileLogType.TextFile;

        public FileLog(string logName, string logFileName, FileCreationRule creationRule = FileCreationRule.OverwriteExistingFile, FileLogType logType = FileLogType.TextFile)
        {
            _consoleTag = "[" + logName + "] ";
            // The second argument true appends to an existing file and false overwrites it;
            // AutoFlush pushes every write to disk at once.
            _logFile = new StreamWriter(logFileName, creationRule == FileCreationRule.AppendToExistingFile);
            _logFile.AutoFlush = true;
            _logType = logType;

            LogStartMessage();
        }

        ~FileLog()
        {
            if (_logFile != null)
            {
                // The underlying stream may already have been finalized, so writing the end
                // marker can fail here; nothing may escape a finalizer.
                try
                {
                    Close();
                }
                catch (Exception)
                {
                }
            }
        }

        public bool LogToConsoleToo = true;

        public void Log(string message, params object[] vars)
        {
            string out_message;

            // Formatting only happens when arguments are given, so a message such as "a {b}"
            // passed alone is written verbatim instead of being parsed by String.Format.
            if (vars == null || vars.Length == 0)
            {
                out_message = message;
            }
            else
            {
                out_message = String.Format(message, vars);
            }


            _logFile.WriteLine(out_message);
            if (LogToConsoleToo)
            {
                UnityEngine.Debug.Log(_consoleTag + out_message);
            }


        }

        /// <summary>
        /// Builds one entry with each line prefixed and separated by the writer's NewLine; an empty
        /// last line is dropped, but the newline before it stays, e.g. {"a", ""} with prefix "&gt;
        /// " yields "&gt; a" plus NewLine, then WriteLine adds another.
        /// </summary>
        public void Log(string[] lines, string linePrefix = "")
        {
            string inMessage = string.Empty;

            int lastIndex = lines.Length - 1;
            for (int i = 0; i < lastIndex; ++i)
            {
                inMessage += linePrefix;
                inMessage += lines[i];
                inMessage += _logFile.NewLine;
            }

            string lastLine = lines[lastIndex];
            if (lastLine != string.Empty)
            {
                inMessage += linePrefix;
                inMessage += lastLine;
            }

            _logFile.WriteLine(inMessage);
            if (LogToConsoleToo)
            {
                UnityEngine.Debug.Log(_consoleTag + inMessage);
            }
        }


        public void Close()
        {
            if (_logFile != null)
            {
                // The end banner must be written before closing because the writer cannot be used
                // afterwards.
                LogEndMessage();
                _logFile.Flush();
                _logFile.Close();
                _logFile = null;
            }
        }

        void LogStartMessage()
        {
            string startMessage;
            if (_logType == FileLogType.TextFile)
            {
                // {0} is the tag, {1} the current time, {2} the writer's newline.
                startMessage = String.Format("{2}----------------{2}{0}Log Started. {1}.{2}----------------{2}{2}", _consoleTag, DateTime.Now, _logFile.NewLine);
            }
            else
            {
                // Trim removes the tag's trailing space, so "[Net] " becomes "[Net]".
                startMessage = String.Format("<Log Name=\"{0}\" Started=\"{1}\">{2}", _consoleTag.Trim(), DateTime.Now, _logFile.NewLine);
            }

            _logFile.Write(startMessage);
        }

        void LogEndMessage()
        {
            string endMessage;
            if (_logType == FileLogType.TextFile)
            {
                endMessage = String.Format("{2}----------------{2}{0}Log Ended. {1}.{2}----------------{2}{2}", _consoleTag, DateTime.Now, _logFile.NewLine);
            }
            else
            {
                // This closes the Log element opened by the start message.
                endMessage = String.Format("\t<End>{0}</End>{1}</Log>{1}", DateTime.Now, _logFile.NewLine);
            }

            _logFile.Write(endMessage);
        }
    }
}
