// Stand-in for the NuGet package Autofac.Extras.CommonServiceLocator (not served here):
// a CommonServiceLocator 2.x ServiceLocatorImplBase over an Autofac IComponentContext.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CommonServiceLocator;

namespace Autofac.Extras.CommonServiceLocator
{
    public class AutofacServiceLocator : ServiceLocatorImplBase
    {
        readonly IComponentContext _container;

        public AutofacServiceLocator(IComponentContext container)
        {
            // A null container is accepted and fails only at the first lookup; the package's
            // constructor throws ArgumentNullException.
            _container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return key != null
                ? _container.ResolveNamed(key, serviceType)
                : _container.Resolve(serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            var enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
            var instance = _container.Resolve(enumerableType);
            return ((IEnumerable)instance).Cast<object>();
        }
    }
}
