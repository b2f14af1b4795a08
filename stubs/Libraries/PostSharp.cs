// Stand-in for PostSharp's aspect runtime, which no registry serves. Its build-time weaver does
// not run here: only code woven by hand (StatusToggleButton) calls these.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return
    }

    public abstract class Arguments
    {
        public static readonly Arguments Empty = new Internals.Arguments<object>(0);

        public abstract int Count { get; }

        public abstract object this[int index] { get; }
    }

    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments)
        {
            Instance = instance;
            Arguments = arguments;
        }

        public object Instance { get; private set; }

        public Arguments Arguments { get; private set; }

        public MethodBase Method { get; set; }

        public FlowBehavior FlowBehavior { get; set; }

        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }
    }

    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnSuccess(MethodExecutionArgs args)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }

        public virtual void OnExit(MethodExecutionArgs args)
        {
        }
    }
}

namespace PostSharp.Aspects.Internals
{
    /// <summary>The arguments of a method with one parameter.</summary>
    public class Arguments<T> : Arguments
    {
        private readonly int count;

        public T Arg0;

        public Arguments() : this(1)
        {
        }

        internal Arguments(int count)
        {
            this.count = count;
        }

        public override int Count { get { return count; } }

        /// <summary>
        /// Any index gives Arg0 here, so Empty gives null and a position past Count does not throw.
        /// PostSharp's own argument classes keep one field per parameter and reject an index out of
        /// range.
        /// </summary>
        public override object this[int index] { get { return Arg0; } }
    }
}
