/*
 * Converts an object to a string and back, under a settable savekey.
 */
using UnityEngine;

/// <summary>
/// 非常简易的序列化类
/// </summary>
public interface ISer
{
    string savekey { get; set; }
    string ser();
    void deser(string str);
}
