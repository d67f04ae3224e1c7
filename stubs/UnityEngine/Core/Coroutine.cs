// Stand-in for the Unity engine: Coroutine, a running IEnumerator stepped by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { None, NextFrame, Seconds, EndOfFrame, OtherCoroutine }

        readonly MonoBehaviour m_owner;
        // A yielded IEnumerator is pushed and runs as a sub-coroutine; the one below resumes when it ends.
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        List<Coroutine> m_waiters;
        Wait m_wait;
        int m_yieldFrame;
        double m_resumeAt;
        bool m_running;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            if (routine != null)
                m_stack.Push(routine);
        }

        bool OwnerAlive
        {
            get
            {
                return !m_owner.m_destroyed && (m_owner.m_gameObject == null || m_owner.m_gameObject.activeInHierarchy);
            }
        }

        // yield null/0/anything else and WaitForSeconds resume after Update, from the next frame on.
        internal bool ReadyAfterUpdate(int frame, double time)
        {
            if (m_done || m_yieldFrame >= frame)
                return false;
            return m_wait == Wait.NextFrame || (m_wait == Wait.Seconds && time + 1e-6 >= m_resumeAt);
        }

        internal bool ReadyAtEndOfFrame
        {
            get { return !m_done && m_wait == Wait.EndOfFrame; }
        }

        // Runs the routine until it yields something to wait for, or ends.
        internal void Step()
        {
            if (m_done || m_running)
                return;
            m_running = true;
            m_wait = Wait.None;
            try
            {
                while (m_stack.Count > 0)
                {
                    if (!OwnerAlive)
                        break;
                    IEnumerator top = m_stack.Peek();
                    bool more;
                    try
                    {
                        more = top.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        break;
                    }
                    // Stopped by its own step (its object switched off or destroyed).
                    if (m_done)
                        return;
                    if (!more)
                    {
                        m_stack.Pop();
                        continue;
                    }
                    if (Await(top.Current))
                        return;
                }
            }
            finally
            {
                m_running = false;
            }
            Finish();
        }

        // Returns true when the coroutine must wait; false to go on at once.
        bool Await(object value)
        {
            m_yieldFrame = EngineLoop.FrameCount;
            IEnumerator nested = value as IEnumerator;
            if (nested != null)
            {
                m_stack.Push(nested);
                return false;
            }
            Coroutine other = value as Coroutine;
            if (other != null)
            {
                if (other.m_done)
                    return false;
                if (other.m_waiters == null)
                    other.m_waiters = new List<Coroutine>();
                other.m_waiters.Add(this);
                m_wait = Wait.OtherCoroutine;
                return true;
            }
            WaitForSeconds seconds = value as WaitForSeconds;
            if (seconds != null)
            {
                m_wait = Wait.Seconds;
                m_resumeAt = Time.s_time + seconds.m_seconds;
                return true;
            }
            m_wait = value is WaitForEndOfFrame ? Wait.EndOfFrame : Wait.NextFrame;
            return true;
        }

        // Ends the coroutine (done or stopped); coroutines waiting on it resume at once.
        internal void Finish()
        {
            if (m_done)
                return;
            m_done = true;
            m_stack.Clear();
            m_owner.m_coroutines.Remove(this);
            List<Coroutine> waiters = m_waiters;
            m_waiters = null;
            if (waiters == null)
                return;
            foreach (Coroutine w in waiters)
                w.Step();
        }
    }
}
