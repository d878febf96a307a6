// Stand-in for the UniRx library, written for this project: only the timer that the save-me
// countdown waits on, as a yield instruction that ends after that much (unscaled) time.
using System;
using UnityEngine;

namespace UniRx
{
    public interface IScheduler
    {
    }

    public static class Scheduler
    {
        public static readonly IScheduler MainThreadIgnoreTimeScale = new TimeScheduler();

        private class TimeScheduler : IScheduler
        {
        }
    }

    public class TimerObservable : IObservable<long>
    {
        internal TimeSpan dueTime;

        public IDisposable Subscribe(IObserver<long> observer)
        {
            throw new NotSupportedException("only ToYieldInstruction is stood in for");
        }
    }

    public static class Observable
    {
        public static IObservable<long> Timer(TimeSpan dueTime, IScheduler scheduler)
        {
            return new TimerObservable { dueTime = dueTime };
        }

        public static CustomYieldInstruction ToYieldInstruction<T>(this IObservable<T> source)
        {
            return new TimerYield { end = Time.unscaledTime + (float)((TimerObservable)(object)source).dueTime.TotalSeconds };
        }

        private class TimerYield : CustomYieldInstruction
        {
            internal float end;

            public override bool keepWaiting
            {
                get { return Time.unscaledTime < end - 1e-4f; }
            }
        }
    }
}
