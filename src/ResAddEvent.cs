/*
 * Carries an id with an optional type and subtype, chosen by which constructor is used.
 */
using System;
using asap;
using cfg;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

internal class ResAddEvent {
    public int id;
    public int Type;
    public int SubType;
    /// <summary>
    /// Leaves Type and SubType at their default of zero.
    /// </summary>
    public ResAddEvent(int id) {
        this.id = id;
    }
    public ResAddEvent(int id, int type, int subTyep) {
        this.id = id;
        Type = type;
        SubType = subTyep;
    }
}
