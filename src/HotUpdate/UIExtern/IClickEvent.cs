/*
 * Click, press and release callbacks that can be set through properties, plus ClearClickEvent.
 */
using HotUpdate.UIExtern;
using System;

namespace HotUpdate.UIExtern
{
    public interface IClickEvent
    {
        Action OnClickEvent { get; set; }
        Action OnClickDownEvent { get; set; }
        Action OnClickUpEvent { get; set; }
        void ClearClickEvent();
    }
}
