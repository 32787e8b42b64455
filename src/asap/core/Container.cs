using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace asap.core
{
    /// <summary>
    /// Marks a field or property that the container fills with the registered service of its type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true)]
    public class InjectAttribute : Attribute
    {
        public string Id { get; }

        public InjectAttribute() { }

        public InjectAttribute(string id)
        {
            Id = id;
        }
    }

    /// <summary>
    /// One registration: the type it is resolved by, the type that is created for it, and whether
    /// one instance is kept.
    /// </summary>
    public class Registration
    {
        internal readonly Type implType;
        internal bool singleton;
        internal object instance;

        internal Registration(Type implType)
        {
            this.implType = implType;
        }

        /// <summary>
        /// The first Resolve creates the instance; every later Resolve returns that one.
        /// </summary>
        public Registration AsSingleton()
        {
            singleton = true;
            return this;
        }
    }

    public interface IContainer
    {
        Registration Register<T>();
        Registration Register<TService, TImpl>() where TImpl : TService;
        void RegisterInstance<T>(T instance);
        T Resolve<T>();
        object Resolve(Type type);
        void Unregister<T>();
        void Inject(object target);
        IDisposable InjectionScope();
    }

    /// <summary>
    /// The service container: types are registered by the type they are resolved with; a registered
    /// class is created with its constructor's parameters resolved from the container and then gets
    /// its [Inject] fields and properties filled. Resolving a type that is not registered gives
    /// null.
    /// </summary>
    public class ServiceContainer : IContainer
    {
        private readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();
        private readonly List<object> pendingInjections = new List<object>();
        private int scopeDepth;

        public Registration Register<T>()
        {
            return Add(typeof(T), new Registration(typeof(T)));
        }

        public Registration Register<TService, TImpl>() where TImpl : TService
        {
            return Add(typeof(TService), new Registration(typeof(TImpl)));
        }

        /// <summary>
        /// Registers an existing object; its [Inject] members are filled now, or when the open
        /// InjectionScope ends, so that services registered later in the same scope are found.
        /// </summary>
        public void RegisterInstance<T>(T instance)
        {
            var type = typeof(T);
            if (type == typeof(object) && instance != null)
                type = instance.GetType();
            Add(type, new Registration(instance?.GetType() ?? type) { singleton = true, instance = instance });
            if (instance == null)
                return;
            if (scopeDepth > 0)
                pendingInjections.Add(instance);
            else
                Inject(instance);
        }

        public T Resolve<T>()
        {
            var o = Resolve(typeof(T));
            return o is T t ? t : default;
        }

        public object Resolve(Type type)
        {
            if (!registrations.TryGetValue(type, out var reg))
                return null;
            if (reg.singleton)
            {
                if (reg.instance == null)
                    reg.instance = Create(reg.implType);
                return reg.instance;
            }
            return Create(reg.implType);
        }

        public void Unregister<T>()
        {
            registrations.Remove(typeof(T));
        }

        /// <summary>
        /// While the returned scope is open, the [Inject] members of registered instances are
        /// filled only when it is disposed.
        /// </summary>
        public IDisposable InjectionScope()
        {
            scopeDepth++;
            return new Scope(this);
        }

        /// <summary>
        /// Fills every [Inject] field and property of target (of its class, its bases and the
        /// interfaces it implements) with the registered service of the member's type.
        /// </summary>
        public void Inject(object target)
        {
            if (target == null)
                return;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var injected = new HashSet<string>();
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(flags | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(InjectAttribute), true) && injected.Add(f.Name))
                        f.SetValue(target, Resolve(f.FieldType));
                }
                foreach (var p in t.GetProperties(flags | BindingFlags.DeclaredOnly))
                {
                    if (p.IsDefined(typeof(InjectAttribute), true) && p.CanWrite && injected.Add(p.Name))
                        p.SetValue(target, Resolve(p.PropertyType));
                }
            }
            foreach (var i in target.GetType().GetInterfaces())
            {
                foreach (var p in i.GetProperties())
                {
                    if (!p.IsDefined(typeof(InjectAttribute), true) || !p.CanWrite || injected.Contains(p.Name))
                        continue;
                    var map = target.GetType().GetInterfaceMap(i);
                    int idx = Array.IndexOf(map.InterfaceMethods, p.SetMethod);
                    if (idx >= 0)
                    {
                        map.TargetMethods[idx].Invoke(target, new[] { Resolve(p.PropertyType) });
                        injected.Add(p.Name);
                    }
                }
            }
        }

        private Registration Add(Type type, Registration reg)
        {
            registrations[type] = reg;
            return reg;
        }

        private object Create(Type type)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            object o;
            if (ctor == null)
                o = Activator.CreateInstance(type, true);
            else
                o = ctor.Invoke(ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            Inject(o);
            return o;
        }

        private void EndScope()
        {
            if (--scopeDepth > 0)
                return;
            var list = pendingInjections.ToArray();
            pendingInjections.Clear();
            foreach (var o in list)
                Inject(o);
        }

        private sealed class Scope : IDisposable
        {
            private ServiceContainer container;

            public Scope(ServiceContainer container)
            {
                this.container = container;
            }

            public void Dispose()
            {
                container?.EndScope();
                container = null;
            }
        }
    }
}
