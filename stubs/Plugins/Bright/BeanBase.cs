// Stand-in for Bright.Config (Luban's runtime): the base class of the generated config beans.
namespace Bright.Config
{
    /// <summary>A config row type; each generated class answers its own type id.</summary>
    public abstract class BeanBase
    {
        public abstract int GetTypeId();
    }
}
