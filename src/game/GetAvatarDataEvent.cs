/*
 * Pairs an avatar URL with a completion source for the resulting Sprite.
 */
using System.Threading.Tasks;
using tysdk;
using UnityEngine;

namespace game
{
    public class GetAvatarDataEvent
    {
        public string url;
        public TaskCompletionSource<Sprite> taskCompletionSource = new();
    }
}
