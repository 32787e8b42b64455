/*
 * Chat type enum with members Head (0), Single (1) and Modle (2).
 */
using System;
namespace HotUpdate.Play
{
public enum ChatType
{

    Head = 0,
    Single = 1,
    Modle = 2,
}
}
