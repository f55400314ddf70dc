/*
 * Checks the dependency registrations. A recording kernel notes each interface that the repository
 * and business layers bind, then every noted interface is resolved from the Ninject kernel
 * underneath, and all failures are reported together. A second test expects exit code 2 from the
 * batch start for an unknown process name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Repository;
using Ninject;
using Xunit;

namespace JALRINEX.Tests
{
    public class KernelTests
    {
        /// <summary>Notes each interface that the registrations bind, and hands the binding on.</summary>
        private class RecordingKernel : IKernel
        {
            public readonly StandardKernel Inner = new StandardKernel();
            /// <summary>
            /// A list rather than a set, so an interface bound twice is noted and resolved twice,
            /// in registration order.
            /// </summary>
            public readonly List<Type> Bound = new List<Type>();

            public IBindingToSyntax<T> Bind<T>()
            {
                Bound.Add(typeof(T));
                return Inner.Bind<T>();
            }

            public T Get<T>()
            {
                return Inner.Get<T>();
            }
        }

        [Fact]
        public void EveryBoundInterfaceResolves()
        {
            RecordingKernel kernel = new RecordingKernel();
            RepositoryServices.RegisterServices(kernel);
            BusinessServices.RegisterServices(kernel);

            List<string> failures = new List<string>();
            foreach (Type service in kernel.Bound)
            {
                try
                {
                    Assert.IsAssignableFrom(service, kernel.Inner.Get(service));
                }
                catch (Exception ex)
                {
                    // Collecting failures instead of rethrowing lets one run name every broken
                    // binding; the base exception carries the innermost cause.
                    failures.Add(service.Name + ": " + ex.GetBaseException().Message);
                }
            }
            Assert.True(kernel.Bound.Count > 200, "bindings: " + kernel.Bound.Count);
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }

        [Fact]
        public void TheStartRefusesAnUnknownBatchName()
        {
            Assert.Equal(2, JALRINEX.Batch.Program.Main(new[] { "NoSuchProcess" }));
        }
    }
}
