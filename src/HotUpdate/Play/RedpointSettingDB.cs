/*
 * A plain property bag for one red point setting row. It does not implement IDB and has no Read,
 * so nothing in it reads from a buffer.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.Rendering;
namespace HotUpdate.Play
{
    public class RedpointSettingDB 
    {
        public int id{get;set;}
        public int type{get;set;}
        public string systemDesc{get;set;}
        public int sortId{get;set;}
        public string desc{get;set;}
        public int systemId{get;set;}
        public int redpointType{get;set;}
        public string redpointContent{get;set;}
    }
}
