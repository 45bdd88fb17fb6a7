using System.Collections.Generic;
using DeepCopier;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Core.Observable;
using Xunit;

namespace VeldeVo.ZL.Core.Tests
{
    public class Leaf { public int Value { get; set; } }
    public class Node
    {
        public string Name { get; set; }
        public Leaf Leaf { get; set; }
        public List<Leaf> Leaves { get; set; }
    }

    public class Counter : AbstractSubject<int>
    {
        public int Count { get; set; }
        protected override int GetData() { return Count; }
    }

    public class Listener : IObserver<int>
    {
        public List<int> Heard = new List<int>();
        public void Update(int item) { Heard.Add(item); }
    }

    public interface ICalculator { int Divide(int a, int b); int Remainder(int a, int b); }

    [AopClass]
    public class Calculator : ICalculator
    {
        [Log]
        [Exception(-1)]
        public int Divide(int a, int b) { return a / b; }

        // The exception aspect is followed by one that does not handle exceptions.
        [Exception(-1)]
        [Log]
        public int Remainder(int a, int b) { return a % b; }
    }

    public class CoreTests
    {
        [Fact]
        public void DeepCopyLeavesTheOriginalAlone()
        {
            var original = new Node { Name = "n", Leaf = new Leaf { Value = 1 }, Leaves = new List<Leaf> { new Leaf { Value = 2 } } };
            var copy = Copier.Copy(original);
            Assert.Equal("n", copy.Name);
            Assert.Equal(2, copy.Leaves[0].Value);
            copy.Leaf.Value = 10;
            copy.Leaves[0].Value = 20;
            copy.Leaves.Add(new Leaf());
            Assert.Equal(1, original.Leaf.Value);
            Assert.Equal(2, original.Leaves[0].Value);
            Assert.Single(original.Leaves);
        }

        [Fact]
        public void NotifyReachesAttachedObserversOnly()
        {
            var subject = new Counter { Count = 7 };
            Listener a = new Listener(), b = new Listener();
            subject.Attach(a);
            subject.Attach(b);
            subject.Notify();
            subject.Detach(b);
            subject.Count = 8;
            subject.Notify();
            Assert.Equal(new[] { 7, 8 }, a.Heard);
            Assert.Equal(new[] { 7 }, b.Heard);
        }

        [Fact]
        public void ExceptionAspectAnswersForAThrowingMethod()
        {
            var builder = AopClassBuilder.GetInstance();
            builder.RegisterTypeAsImplement<Calculator, ICalculator>();
            builder.Build();
            var calculator = builder.Resolve<ICalculator>();
            Assert.Equal(2, calculator.Divide(4, 2));
            Assert.Equal(-1, calculator.Divide(1, 0));
            Assert.Equal(-1, calculator.Remainder(1, 0));
        }
    }
}
