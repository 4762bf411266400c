// Stand-in for Ninject, which no registry here serves. Only what SYRERIX.Core's IoC calls: a kernel
// holding constant bindings, optionally named; Get<T>() and Get<T>(name) give the one binding that
// matches, a concrete class with no binding is made fresh on each Get, and ActivationException is
// thrown when nothing or more than one binding matches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();
        T Get<T>();
        T Get<T>(string name);
    }

    public interface IBindingToSyntax<T>
    {
        IBindingNamedSyntax ToConstant(T value);
    }

    public interface IBindingNamedSyntax
    {
        void Named(string name);
    }

    public class StandardKernel : IKernel
    {
        private class Binding<T> : IBindingToSyntax<T>, IBindingNamedSyntax
        {
            public string Name;
            public object Value;

            public IBindingNamedSyntax ToConstant(T value)
            {
                Value = value;
                return this;
            }

            public void Named(string name)
            {
                Name = name;
            }
        }

        private readonly List<KeyValuePair<Type, object>> bindings = new List<KeyValuePair<Type, object>>();

        public IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Binding<T>();
            lock (bindings) bindings.Add(new KeyValuePair<Type, object>(typeof(T), binding));
            return binding;
        }

        public T Get<T>()
        {
            return Resolve<T>(null);
        }

        public T Get<T>(string name)
        {
            return Resolve<T>(name);
        }

        private T Resolve<T>(string name)
        {
            List<object> found;
            lock (bindings)
            {
                found = bindings.Where(b => b.Key == typeof(T)).Select(b => b.Value)
                    .Cast<Binding<T>>().Where(b => name == null || b.Name == name).Select(b => b.Value).ToList();
            }
            if (found.Count == 1) return (T)found[0];
            if (found.Count == 0 && name == null && typeof(T).IsClass && !typeof(T).IsAbstract && typeof(T).GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance<T>();
            }
            throw new ActivationException($"Error activating {typeof(T).Name}{(name == null ? "" : " named " + name)}: {(found.Count == 0 ? "no" : "more than one")} matching binding is available.");
        }
    }
}
