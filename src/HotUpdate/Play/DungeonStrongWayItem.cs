/*
 * One button in DungeonDefeatWindow that links to a system the player can use to grow stronger.
 * SetData resolves a StrongDB id to its SystemDB row and shows that system's icon and name. A
 * click leaves the current place and opens the system, either at once or after the next scene
 * load.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonStrongWayItem
    {
        private Transform transform;

        private Image Icon;
        private Text Name;
        private int systemId;
        private DungeonDefeatWindow win;

        public DungeonStrongWayItem(Transform transform)
        {
            this.transform = transform;
            Icon = transform.Find("IconBg/Icon").GetComponent<Image>();
            Name = transform.Find("Name").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnGoStrongWay;
            win = Singleton<WindowManager>.Ins.Get<DungeonDefeatWindow>();
        }

        public void SetData(int strongId)
        {
            GameObjectUtil.SetActive(transform.gameObject, true);
            StrongDB db = DB.Get<StrongDB>(strongId);
            systemId = db.systemId;
            SystemDB systemDB = DB.Get<SystemDB>(systemId);
            // Main-entrance icons come from the atlas. Others load as a .png texture through the
            // defeat window, and the load is skipped if that window was not found at construction.
            if (systemDB.mainEntrance)
            {
                Icon.sprite = Singleton<UIAtlas>.Ins.GetMainIconSprite(systemDB.icon);
            }
            else
            {
                win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + systemDB.icon + ".png", Icon);
            }
            Name.text = Singleton<Lang>.Ins.DBGet(db.name);
        }

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(transform.gameObject, active);
        }

        private void OnGoStrongWay()
        {
            // In the savage-land mountain map the system opens right away: the defeat window
            // closes, fighting is re-enabled and the teleport request is sent, without leaving a
            // dungeon.
            if (Singleton<SceneModule>.Ins.MapType == MapType.SAVAGELAND_MOUNTAIN)
            {
                SystemId.Open(systemId);
                Singleton<WindowManager>.Ins.Close<DungeonDefeatWindow>();
                Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, true);
                BaseRequester<SavageLandRequester>.Ins.SavageLandDieToPostTeleport();
                return;
            }

            // Elsewhere the dungeon is left first, and the system opens only on the next
            // Load_Complete. OpenStrongWay then runs and removes itself as a listener.
            BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
            Singleton<EventModule>.Ins.WatchEvent(LoadEvent.Load_Complete, OpenStrongWay);
        }

        private void OpenStrongWay()
        {
            SystemId.Open(systemId);
            Singleton<EventModule>.Ins.RemoveEvent(LoadEvent.Load_Complete, OpenStrongWay);
        }
    }
}
