/*
 * Holds one task record read from a ByteBuf and exposes it through the TaskBaseDB overrides, which
 * just forward to the lowercase properties that Read fills. Read consumes the fields in one fixed
 * order and returns id. MergeTargetCount turns the '='-separated mergeTargetCount text into an int
 * array on first access and keeps that array.
 */
using System;

namespace HotUpdate.Play
{
public class CopyTaskDB:TaskBaseDB
{

    /// <summary>
    /// Cache for MergeTargetCount; stays null until a read of that property finds mergeTargetCount
    /// non-empty.
    /// </summary>
    private int[] mMergeTargetCount;
    public override int Id=>id;
    public override string Name=>name;
    /// <summary>
    /// Level and Type are constants for this class, not read from the stream.
    /// </summary>
    public override int Level=>0;
    public override int Type => 2;
    public override int StartChat => startChat;
    public override int EndChat => endChat;
    public override string Desc => des;
    public override string[] Targets => targets;
    public int[] MergeTargetCount
    {
        get
        {
            // Null or empty text yields null on every call, without touching the cache.
            if (string.IsNullOrEmpty(mergeTargetCount))
            {
                return null;
            }

            // Parsed once; later reads return this same array even if mergeTargetCount is assigned
            // again. For "3=5" the result is {3, 5}; a piece that is not an integer, such as the
            // empty one in "3==5", makes int.Parse throw.
            if (mMergeTargetCount == null)
            {
                var arr = mergeTargetCount.Split('=');
                mMergeTargetCount = new int[arr.Length];
                for (int i = 0, len = arr.Length; i < len; i++)
                {
                    mMergeTargetCount[i] = int.Parse(arr[i]);
                }
            }

            return mMergeTargetCount;
        }
    }

  
    public int id { get; set; }
    public string position { get; set; }
    public string[] targets { get; set; }
    public int nextTaskID { get; set; }
    public string des { get; set; }
    public string mergeTargetCount { get; set; }
    public int wave { get; set; }
    public bool isLast { get; set; }
    public bool boss { get; set; }
    public string name { get; set; }
    public int startChat { get; set; }
    public int endChat { get; set; }
    public string mapAreaObjectOnAccept { get; set; }
    public string mapAreaObjectOnComplete { get; set; }
    public int timeLimit { get; set; }
    public int animationOnAccept { get; set; }
    public int animationOnComplete { get; set; }
    public string music { get; set; }
    public int preloadAnimation { get; set; }
    public int cameraOnAccept { get; set; }
    public bool ingoreGuide { get; set; }
    public override  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        position = buf.ReadUTFString();
        {
           int length_1 = buf.ReadShort();
            // A count of zero or less allocates nothing, so targets stays null on a new object and
            // Targets returns null.
            if (length_1 > 0)
            {
                targets = new string[length_1];
                for(int j = 0; j < length_1; j++)
                {
                    targets[j] = buf.ReadUTFString();
                }
            }
         }
        nextTaskID = buf.ReadInt();
        mergeTargetCount = buf.ReadUTFString();
        wave = buf.ReadInt();
        isLast = buf.ReadByte() > 0;
        boss = buf.ReadByte() > 0;
        startChat = buf.ReadInt();
        endChat = buf.ReadInt();
        mapAreaObjectOnAccept = buf.ReadUTFString();
        mapAreaObjectOnComplete = buf.ReadUTFString();
        timeLimit = buf.ReadInt();
        animationOnAccept = buf.ReadInt();
        animationOnComplete = buf.ReadInt();
        music = buf.ReadUTFString();
        preloadAnimation = buf.ReadInt();
        cameraOnAccept = buf.ReadInt();
        ingoreGuide = buf.ReadByte() > 0;
        
        return id;
    }
}
}
