/*
 * Runs iterator-based coroutines apart from Unity's own scheduler, driven by whatever calls Update
 * with a timestamp. StartCoroutine wraps an IEnumerator in a Coroutine and queues it. Each Update
 * pass walks the list and, depending on each coroutine's Type, either steps it through
 * UpdateCoroutine or leaves it waiting. UpdateCoroutine reads the yielded value to choose the next
 * wait: one update, a number of seconds after the passed timestamp, or another Coroutine's
 * Finished flag. Finished coroutines are dropped from the list during the same pass.
 */
using System;
using Lift.Infrastructure.YieldInstructions;
using System.Collections;
using System.Collections.Generic;

namespace Lift.Infrastructure
{
    public class Coroutine
    {
        public IEnumerator Task;
        public CoroutineType Type;
        public DateTime WaitForTimeStamp;
        public Coroutine WaitForCoroutine;
        /// <summary>
        /// Finished is set only when the iterator's MoveNext returns false, and coroutines waiting
        /// on this one resume once they see it.
        /// </summary>
        public bool Finished;

        public Coroutine(IEnumerator task)
        {
            Task = task;
        }
    }

    public class CoroutineScheduler
    {
        private List<Coroutine> coroutines = new List<Coroutine>();

        public CoroutineScheduler()
        {

        }

        public Coroutine StartCoroutine(IEnumerator task)
        {
            // A null task is not queued, and the caller gets null back.
            if (task == null)
            {
                return null;
            }

            var coroutine = new Coroutine(task);

            coroutines.Add(coroutine);

            return coroutine;
        }

        public void UpdateCoroutine(Coroutine coroutine, DateTime timeStamp)
        {
            var didMove = coroutine.Task.MoveNext();

            //If the coroutine is finished, just mark it as done
            //it'll get killed later.
            if (didMove)
            {
                var yieldInstruction = coroutine.Task.Current;

                // Matching is by exact runtime type, so subclasses of these types are not
                // recognised, and any other yielded value leaves Type and WaitForTimeStamp as they
                // were.
                if (yieldInstruction.GetType() == typeof(WaitForNextUpdate))
                {
                    //Calling this keeps us in the list, but just no-oping an update until the next cycle
                    coroutine.Type = CoroutineType.WaitForNextUpdate;
                }
                else if (yieldInstruction.GetType() == typeof(WaitForSeconds))
                {
                    var waitT = yieldInstruction as WaitForSeconds;

                    coroutine.Type = CoroutineType.WaitForTime;
                    // The wait is measured from the passed timestamp, so yielding
                    // WaitForSeconds(1.5f) at T resumes on the first Update whose timestamp is at
                    // least T plus 1.5 seconds.
                    coroutine.WaitForTimeStamp = timeStamp.AddSeconds(waitT.Seconds);
                }
                else if (yieldInstruction.GetType() == typeof(Coroutine))
                {
                    var waitC = yieldInstruction as Coroutine;

                    coroutine.Type = CoroutineType.WaitForCoroutine;
                    coroutine.WaitForCoroutine = waitC;
                }
            }
            else
            {
                coroutine.Finished = true;
            }
        }

        public void Update(DateTime timeStamp)
        {
            // Count is read on every iteration, so coroutines started from inside a running task
            // are stepped in the same pass.
            for (var i = 0; i < coroutines.Count; i++)
            {
                var coroutine = coroutines[i];

                switch (coroutine.Type)
                {
                    case CoroutineType.Default:
                        UpdateCoroutine(coroutine, timeStamp);
                        break;
                    case CoroutineType.WaitForNextUpdate:
                        UpdateCoroutine(coroutine, timeStamp);
                        break;
                    case CoroutineType.WaitForTime:
                        if (timeStamp >= coroutine.WaitForTimeStamp)
                        {
                            UpdateCoroutine(coroutine, timeStamp);
                        }
                        break;
                    case CoroutineType.WaitForCoroutine:
                        if (coroutine.WaitForCoroutine.Finished)
                        {
                            // Type is reset to Default before stepping, so the next yielded value
                            // alone decides the new wait.
                            coroutine.WaitForCoroutine = null;
                            coroutine.Type = CoroutineType.Default;
                            UpdateCoroutine(coroutine, timeStamp);
                        }
                        break;
                }

                // If the coroutine is done, remove it.
                if (coroutine.Finished)
                {
                    coroutines.Remove(coroutine);

                    // When we remove it, the other coroutines slide over and if we don't adjust, we'll skip one.
                    i--;
                }
            }
        }
    }
}
