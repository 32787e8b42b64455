/*
 * Runs the savage-land system. It loads its data tables, registers the network responser, and acts
 * on the current task. After the tables load, FinishDBLoaded registers SavageLandResponser with
 * the socket module and initializes the shared data and requester singletons. Those singletons
 * hold the task state that DoTaskTarget and DoReachTargetPoint read. Task targets are turned into
 * map positions. The player is either told to travel to another scene, reported as arrived at
 * once, or given a reach-point task with a marker effect. A camera tween can then pan to the
 * target. The fields camera, doCameraTask and effect are shared by DoCameraToPosition, CheckCamera
 * and CameraEnd, so only one pan runs at a time.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SavageLandModule : SystemSingleton<SavageLandModule>
    {
        /// <summary>
        /// systemId must be set before InitSystem, which leads on to OnInitSystem and the table
        /// loads.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            systemId = SystemId.SAVAGE_LAND;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void LoadDB()
        {
            base.LoadDB();
            // The mountain table is loaded as a group keyed with MapBaseDB, while the other tables
            // load on their own. All use the same trailing argument of 10.
            LoadGroupDB<MapBaseDB, SavageLandMountainDB>("Db/savageLandMountain.bytes", true, 10);
            LoadDB<SavageLandCampfireDB>("Db/savageLandCampfire.bytes", false, 10);
            LoadDB<SavageLandTaskDB>("Db/savageLandTask.bytes", true, 10);
            LoadDB<SavageLandChapterDB>("Db/savageLandChapter.bytes", false, 10);
            LoadDB<SavageLandDB>("Db/savageLand.bytes", true, 10);
            LoadDB<SavageLandPostDB>("Db/savageLandPost.bytes", false, 10);
            LoadDB<SavageLandChestDB>("Db/savageLandChest.bytes", false, 10);
            LoadDB<SavageLandDropDB>("Db/savageLandDrop.bytes", true, 10);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();

            // The responser is registered before the data and requester are initialized.
            Singleton<SocketModule>.Ins.AddResponser<SavageLandResponser>();
            ManagedSingleton<SavageLandData>.Ins.Initialize();
            BaseRequester<SavageLandRequester>.Ins.Initialize();
        }

        public void DoTaskTarget()
        {
            // If the task's scene is not zero and is not the current map, the player is only told
            // where to go. Nothing else runs.
            if (ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.sceneId != 0 && ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.sceneId != Singleton<SceneModule>.Ins.MapId)
            {
                SavageLandChapterInfo chapterInfo = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.sceneId);
                string t = Singleton<Lang>.Ins.DBGet(chapterInfo.db.name);
                int postIndex = ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.postIndex;
                // A post index of -1, or one past the chapter's post list, leaves only the chapter
                // name. For example, index 1 in a chapter with 3 posts gives "chapter·post".
                if (postIndex != -1 && postIndex < chapterInfo.posts.Count)
                {
                    t = t + "·" + Singleton<Lang>.Ins.DBGet(chapterInfo.posts[postIndex].db.name);
                }
                TipsUtils.OpenTips(string.Format("请前往 {0}", t));
                return;
            }
            // Task types 6, 68, 66 and 65 read the target coordinates from extraArg[0] and
            // extraArg[1]. Type 64 reads them from extraArg[1] and extraArg[2]. Type 25 is handled
            // as a reach-point task. Any other type does nothing here.
            switch (ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.type)
            {
                case 25:
                    DoReachTargetPoint();
                    break;
                case 6:
                case 68:
                    DoCameraToPosition(MapTools.CoordToPosition3D(new Point(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[0], ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[1])));
                    break;
                case 66:
                    DoCameraToPosition(MapTools.CoordToPosition3D(new Point(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[0], ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[1])));
                    break;
                case 64:
                    DoCameraToPosition(MapTools.CoordToPosition3D(new Point(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[1], ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[2])));
                    break;
                case 65:
                    DoCameraToPosition(MapTools.CoordToPosition3D(new Point(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[0], ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[1])));
                    break;
            }
        }

        // cameraMove 是否镜头移动到指定位置
        public void DoReachTargetPoint(bool cameraMove = true)
        {
            // For reach-point tasks the x coordinate comes from targetCount and the y from
            // extraArg[0]. extraArg[1] is a map distance, converted to client units and reduced by
            // 1.
            int point_x = ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.targetCount;
            int point_y = ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[0];
            float distance = MapTools.GetClientDistance(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.extraArg[1]) - 1;
            Vector3 point = MapTools.CoordToPosition3D(new Point(point_x, point_y));
            // If the player is already within range, arrival is reported at once. Otherwise a
            // marker effect is placed and a reach-point task will report arrival later.
            if (Vector3.Distance(GlobalModule.SelfData.Unit.Body.Position2D, point) < distance)
            {
                BaseRequester<TaskRequester>.Ins.ReachPoint();
            }
            else
            {
                Effect effect = EffectUtils.PlayEffecting(1000640, Container.EffectRoot, point);
                ManagedSingleton<TaskData>.Ins.AddReachPointTask(point, distance, () => { BaseRequester<TaskRequester>.Ins.ReachPoint(); }, effect);
                if (cameraMove)
                {
                    DoCameraToPosition(point);
                }
            }
        }

        private void DoCameraToPosition(Vector3 position)
        {
            // Only one camera pan runs at a time. A second request is dropped while doCameraTask
            // is set, and CameraEnd clears the flag.
            if (doCameraTask)
            {
                return;
            }
            doCameraTask = true;
            camera = new CameraTweenToPosition();
            NewMainCamera main = Singleton<CameraManager>.Ins.MainCamera;
            // The camera end point is the target pulled back along the camera's look direction by
            // its default distance, so the view centres on the target.
            Vector3 end = position - main.Data.LookDir * main.DefaultCameraDist;
            position.y = Singleton<CameraManager>.Ins.CameraTrans.position.y - 2;
            camera.Initialize(end, Vector3.zero, 1, 60, CameraEnd);
            Singleton<CameraManager>.Ins.StartAuxiliaryCamera(camera);
            // The marker is drawn at the target's x and z with y forced to 0.
            effect = EffectUtils.PlayEffecting(1000640, null, new Vector3(position.x, 0, position.z), null, null, false, true);
            // Clicks are watched only after one second, so a click during the first second does
            // not send the camera back.
            Timer.Once(1f, () =>
            {
                Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, CheckCamera);
            });
        }

        /// <summary>
        /// The first left click stops watching and asks the camera to return. CameraEnd, passed to
        /// Initialize, is expected to do the cleanup.
        /// </summary>
        private void CheckCamera()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, CheckCamera);
                camera?.CameraBack();
            }
        }

        /// <summary>
        /// Clears every piece of pan state and releases the marker effect, so a later
        /// DoCameraToPosition can start again.
        /// </summary>
        private void CameraEnd()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, CheckCamera);
            camera = null;
            doCameraTask = false;
            effect?.Release();
            effect = null;
        }

        private CameraTweenToPosition camera;
        private bool doCameraTask;
        private Effect effect;
    }
}
