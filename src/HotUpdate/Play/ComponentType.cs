/*
 * Flags enum, so members combine bit by bit: Animator | Vignette gives 3.
 */
using System;
namespace HotUpdate.Play
{
[Flags]
public enum ComponentType
{

    None = 0,
    Animator = 1,
    Vignette = 2,
}
}
