// Stand-in for Unity: Addressables' IResourceLocation, where an asset of a key is found (here: the key itself, and the file under Assets/ it names, if any).
using System;

namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
        string PrimaryKey { get; }
        string InternalId { get; }
        Type ResourceType { get; }
    }

    public class ResourceLocationBase : IResourceLocation
    {
        public ResourceLocationBase(string name, string id, Type resourceType)
        {
            PrimaryKey = name;
            InternalId = id;
            ResourceType = resourceType;
        }

        public string PrimaryKey { get; }
        public string InternalId { get; }
        public Type ResourceType { get; }

        public override string ToString() => InternalId;
    }
}
