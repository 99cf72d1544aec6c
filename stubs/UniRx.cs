// Stand-in for UniRx: the reactive property and disposal helpers the game uses, handing on to
// System.Reactive (NuGet) for the observable itself.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    public class CompositeDisposable : IDisposable
    {
        readonly List<IDisposable> items = new List<IDisposable>();
        public void Add(IDisposable item) => items.Add(item);
        public void Dispose()
        {
            items.ForEach(d => d.Dispose());
            items.Clear();
        }
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }

    /// <summary>A subscriber gets the current value, then each change.</summary>
    public class ReactiveProperty<T> : IObservable<T>
    {
        readonly BehaviorSubject<T> subject;
        public ReactiveProperty(T initialValue = default) { subject = new BehaviorSubject<T>(initialValue); }
        public T Value
        {
            get => subject.Value;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(subject.Value, value))
                    subject.OnNext(value);
            }
        }
        public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
    }
}
