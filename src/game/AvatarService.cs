/*
 * Turns avatar URLs into Unity sprites when a GetAvatarDataEvent arrives, and completes that
 * event's taskCompletionSource with the sprite or null. Sprites are cached in memory under the
 * URL's string hash. For URLs containing "http", the same hash is the file name under savePath, so
 * a saved image is loaded from disk before any download. Other strings are resolved by publishing
 * a GetSpriteEvent and reading its sprite field afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using asap.core;
using game;
using UnityEngine;
using UniRx;
using System.Net.Http;
using System.Threading.Tasks;
using IngameDebugConsole;
using Random = UnityEngine.Random;

namespace game
{
    public class AvatarService
    {
        /// <summary>
        /// Keyed by url.GetHashCode(). DownloadImage is the only writer, and SetAsyncImage checks
        /// it before downloading.
        /// </summary>
        private Dictionary<int, Sprite> code2Pic = new Dictionary<int, Sprite>();


        /// <summary>
        /// Each saved image sits here as a file named by its decimal hash code, so it can be found
        /// again without the URL.
        /// </summary>
        public string savePath = Application.persistentDataPath + "/DownloadedImages/";

        public AvatarService()
        {
            // Subscribing in the constructor means every published GetAvatarDataEvent runs
            // SetAsyncImage for as long as the subscription lives.
            GContext.OnEvent<GetAvatarDataEvent>().Subscribe(SetAsyncImage);
        }

        private async void SetAsyncImage(GetAvatarDataEvent data)
        {
            // This early return leaves taskCompletionSource uncompleted.
            if (string.IsNullOrEmpty(data.url))
                return;
            int code = data.url.GetHashCode();

            if (!code2Pic.TryGetValue(code, out var texture))
            {
                try
                {
                    // An exception from DownloadImage is caught here, because this async void
                    // method has no caller to pass it to.
                    texture = await DownloadImage(data.url, code);
                }
                catch (Exception e)
                {
                    Debug.LogError("图片不存在，下载出错：" + e.Message + "====" + data.url);
                    texture = null;
                }
            }

            // Waiting callers get null both when DownloadImage threw and when it returned null
            // after a failed request.
            data.taskCompletionSource.SetResult(texture);

        }

        private Sprite LoadImage(string path)
        {
            Texture2D texture2D = LoadTextureFromPath(path);
            Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            return sprite;
        }

        private Texture2D LoadTextureFromPath(string path)
        {
            byte[] imageBytes = File.ReadAllBytes(path);
            // LoadImage resizes the texture to the decoded image, so 256x256 is only an initial
            // size.
            Texture2D texture = new Texture2D(256, 256);
            texture.LoadImage(imageBytes);
            return texture;
        }

        private async Task<Sprite> DownloadImage(string url,int code)
        {
            // A plain substring test, so both http and https URLs take the disk or HTTP path.
            if (url.Contains("http"))
            {
                var _playerID = Path.Combine(savePath, code.ToString());
                if (File.Exists(_playerID))
                {
                    code2Pic[code] = LoadImage(_playerID);
                }
                else
                {
                    using (var client = new HttpClient())
                    {
                        try
                        {
                            client.Timeout = TimeSpan.FromSeconds(15);
                            var response = await client.GetAsync(url);
                            response.EnsureSuccessStatusCode();
                            byte[] imgBytes = await response.Content.ReadAsByteArrayAsync();
                            // Another call for the same code may have cached a sprite during the
                            // awaits; in that case the first sprite is kept.
                            if (!code2Pic.ContainsKey(code))
                            {
                                Texture2D texture = new Texture2D(256, 256);
                                texture.LoadImage(imgBytes);

                                // Uses a bottom-left pivot, while LoadImage uses a centred one.
                                var sprite = Sprite.Create(texture,  new Rect(0, 0, texture.width, texture.height),new Vector2(0, 0));
                                code2Pic[code] = sprite;
                            }
                            // A failed save is only logged, and the sprite already cached is still
                            // returned.
                            try
                            {
                                if (!Directory.Exists(savePath))
                                {
                                    Directory.CreateDirectory(savePath);
                                }
                                File.WriteAllBytes(_playerID, imgBytes);
                            }
                            catch (Exception e)
                            {
                                Debug.LogWarning("保存图片时出错: " + e.Message + " +++ " + e.StackTrace);
                            }
                        
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning("下载图片时出错: " + e.Message + " +++ " + e.StackTrace);
                            // Nothing is cached here, so a later request for this URL tries the
                            // download again.
                            return null;
                        }
                    }
                }
            }
            else
            {
                var ev = new global::GetSpriteEvent(url,"");
                GContext.Publish(ev);
                if (!code2Pic.ContainsKey(code))
                {
                    code2Pic[code] = ev.sprite;
                }
            }

            return code2Pic[code];
        }
    }
}
