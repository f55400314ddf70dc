// Stand-in for Ninject (not served), written from the project's calls: RepositoryServices.RegisterServices
// and BusinessServices.RegisterServices take an IKernel and call Bind<TInterface>().To<TClass>(); the start
// builds a StandardKernel and asks it for services with Get<T>().
// As those files' comments describe: no scope is given, so every resolution builds a new instance
// (transient); each interface is bound once (a second binding makes resolution ambiguous); a class
// is built through its widest public constructor whose parameters all resolve, each parameter
// from its own binding (a concrete class without a binding is built itself, as Ninject does; a
// parameter with a default value may take that value). What cannot be resolved fails at resolution
// time with an ActivationException naming the interface and the path that led to it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ninject
{
    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();

        T Get<T>();
    }

    public interface IBindingToSyntax<T>
    {
        void To<TImplementation>() where TImplementation : T;
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message)
        {
        }

        public ActivationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, List<Type>> bindings = new Dictionary<Type, List<Type>>();

        public IBindingToSyntax<T> Bind<T>()
        {
            return new BindingToSyntax<T>(this);
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        public object Get(Type service)
        {
            return Resolve(service, new List<Type>());
        }

        private void AddBinding(Type service, Type implementation)
        {
            List<Type> targets;
            if (!bindings.TryGetValue(service, out targets))
            {
                targets = new List<Type>();
                bindings.Add(service, targets);
            }
            targets.Add(implementation);
        }

        private static bool IsSelfBindable(Type type)
        {
            return type.IsClass && !type.IsAbstract && type != typeof(string) && !type.ContainsGenericParameters;
        }

        private bool CanResolve(Type type)
        {
            return bindings.ContainsKey(type) || IsSelfBindable(type);
        }

        private object Resolve(Type service, List<Type> path)
        {
            Type implementation;
            List<Type> targets;
            if (bindings.TryGetValue(service, out targets))
            {
                if (targets.Count > 1)
                {
                    throw new ActivationException("Error activating " + service.FullName + ": more than one binding is available (" + string.Join(", ", targets.Select(t => t.FullName)) + ")." + PathText(path, service));
                }
                implementation = targets[0];
            }
            else if (IsSelfBindable(service))
            {
                implementation = service;
            }
            else
            {
                throw new ActivationException("Error activating " + service.FullName + ": no binding is available for it." + PathText(path, service));
            }

            if (path.Contains(implementation))
            {
                throw new ActivationException("Error activating " + service.FullName + ": cyclical dependency, " + implementation.FullName + " needs itself." + PathText(path, service));
            }

            ConstructorInfo constructor = implementation.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType) || p.HasDefaultValue));
            if (constructor == null)
            {
                throw new ActivationException("Error activating " + service.FullName + ": no public constructor of " + implementation.FullName + " has parameters that can all be resolved." + PathText(path, service));
            }

            List<Type> innerPath = new List<Type>(path) { implementation };
            object[] arguments = constructor.GetParameters()
                .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType, innerPath) : p.DefaultValue)
                .ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw new ActivationException("Error activating " + service.FullName + ": the constructor of " + implementation.FullName + " threw " + ex.InnerException.GetType().Name + ": " + ex.InnerException.Message + PathText(path, service), ex.InnerException);
            }
        }

        private static string PathText(List<Type> path, Type service)
        {
            return " Activation path: " + string.Join(" -> ", path.Select(t => t.Name).Concat(new[] { service.Name })) + ".";
        }

        private class BindingToSyntax<T> : IBindingToSyntax<T>
        {
            private readonly StandardKernel kernel;

            public BindingToSyntax(StandardKernel kernel)
            {
                this.kernel = kernel;
            }

            public void To<TImplementation>() where TImplementation : T
            {
                kernel.AddBinding(typeof(T), typeof(TImplementation));
            }
        }
    }
}
