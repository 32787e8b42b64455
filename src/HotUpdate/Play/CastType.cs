/*
 * Cast type enum with a single member, RMB, valued 0.
 */
namespace HotUpdate.Play
{
public enum CastType
{

    RMB = 0,
}
}
