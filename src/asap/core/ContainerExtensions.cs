namespace asap.core
{
    /// <summary>
    /// The container's Resolve as an extension, for the callers that name it through this class.
    /// </summary>
    public static class ContainerExtensions
    {
        /// <summary>
        /// The registered service of type T (null when none). The container keeps one registration
        /// a type, so the registration id the callers pass (always null) selects nothing further.
        /// </summary>
        public static T Resolve<T>(this IContainer container, string id = null)
        {
            return container.Resolve<T>();
        }
    }
}
