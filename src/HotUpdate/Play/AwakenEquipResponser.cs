/*
 * Declares a responser with ModId fixed at 6 and no handlers.
 */
using UnityEngine;
using Google.Protobuf;

namespace HotUpdate.Play
{
    public class AwakenEquipResponser : BaseResponser
    {
        public override int ModId
        {
            get { return 6; }
        }

    }
}
