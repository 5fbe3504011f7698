/*
 * Routes every log call through one lazily made shared instance: Info, Warn and Error each pick a
 * Level and hand the text to Write. Write checks the Console flag on every call, then either
 * prints a line prefixed with the level to standard output or calls the Debug method for that
 * level.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's log. Messages go to the engine's debug log; once SetConsole(true) has been called
/// (the player does so at start, the editor has its own console) they go to the console instead.
/// </summary>
public class Log
{
    public enum Category
    {
        Sound
    }

    public enum Level
    {
        Info,
        Warning,
        Error
    }

    [Flags]
    public enum Options
    {
        None = 0,
        Console = 1
    }

    private static Log instance;

    public static Log Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Log();
            }
            return instance;
        }
    }

    private Options options = Options.None;

    public Log()
    {
    }

    protected internal Log(UIntPtr dummy)
    {
    }

    public void SetConsole(bool enabled)
    {
        // Only the Console bit is set or cleared, so any other flag in options keeps its value.
        options = enabled ? (options | Options.Console) : (options & ~Options.Console);
    }

    public static void Info(string format, params object[] args)
    {
        // Formats only when arguments are given, so text with literal braces and no arguments goes
        // out untouched; Info("{0} loaded", "map") logs "map loaded".
        Instance.Write(Level.Info, args.Length > 0 ? string.Format(format, args) : format, null);
    }

    public static void Warn(string message)
    {
        Instance.Write(Level.Warning, message, null);
    }

    public static void Error(string message, UnityEngine.Object context = null)
    {
        Instance.Write(Level.Error, message, context);
    }

    private void Write(Level level, string message, UnityEngine.Object context)
    {
        if ((options & Options.Console) == Options.Console)
        {
            // The console line has no place for context, so the object passed to Error is dropped
            // here.
            System.Console.WriteLine(level + ": " + message);
            return;
        }
        switch (level)
        {
            case Level.Error:
                Debug.LogError(message, context);
                break;
            case Level.Warning:
                Debug.LogWarning(message, context);
                break;
            default:
                Debug.Log(message, context);
                break;
        }
    }
}
