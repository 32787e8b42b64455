/*
 * Ids for module 47: the get request has only an OK reply, while upgrade has both an error and an
 * OK reply.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
public static class TrainCMD
{
    public const int MOD_ID = 47;   
    public const int C2S_TRAIN_GET = 0;
    public const int S2C_TRAIN_GET_OK = 0;
    public const int C2S_TRAIN_UPGRADE = 1;
    public const int S2C_TRAIN_UPGRADE_ERR = 1;
    public const int S2C_TRAIN_UPGRADE_OK = 2;
}
}
