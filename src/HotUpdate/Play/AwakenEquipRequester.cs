/*
 * Declares an empty requester that takes all behavior from BaseRequester.
 */
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
    public class AwakenEquipRequester:BaseRequester<AwakenEquipRequester>
    {
    }
}
