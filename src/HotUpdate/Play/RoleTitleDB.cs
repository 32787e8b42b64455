/*
 * A property bag for one role title: display and effect data, type and limit values, a long time,
 * ordering, attribute strings and flags. It has no Read and does not implement IDB.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class RoleTitleDB
    {
        public int id{get;set;}
        public string name{get;set;}
        public string icon{get;set;}
        public float scale{get;set;}
        public string effect{get;set;}
        public string effectSize{get;set;}
        public int type{get;set;}
        public int limitType{get;set;}
        public long time{get;set;}
        public int quality{get;set;}
        public int order{get;set;}
        public string attrs{get;set;}
        public string desc{get;set;}
        public string actAttrs{get;set;}
        public int push{get;set;}
        public int diy{get;set;}
    }
}
