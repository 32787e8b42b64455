/*
 * Sets up the pet system. It loads the pet type and skill tables, and once the tables are loaded
 * and the system is open, it registers the socket responser and initializes pet data and requests.
 */
namespace HotUpdate.Play
{
	using AOT;
	using HotUpdate;
	using HotUpdate.Socket;

	public class PetModule : SystemSingleton<PetModule>
	{
		public override void Initialize()
		{
			base.Initialize();
			systemId = (int)SystemId.Pet;
			InitSystem();
			LoadDB();
		}

		public override void Clean()
		{
            RemoveEventOnSystemFunctionOpen();
            base.Clean();

		}
		#region 数据库

		protected override void LoadDB()
		{
			base.LoadDB();
            this.LoadDB<PetTypeDB>("Db/petType.bytes", false, 10);
            this.LoadDB<PetSkillDB>("Db/petSkill.bytes", false, 10);
        }
        #endregion

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            // OnInitModule runs from whichever of OnInitSystem or FinishDBLoaded happens second,
            // because each one checks the other's flag.
            if (dbLoaded)
            {
                OnInitModule();
			}
        }

        protected override void FinishDBLoaded()
		{
			base.FinishDBLoaded();
			if (systemOpened)
			{
				OnInitModule();
			}
		}

		/// <summary>
		/// 初始化成功之后
		/// </summary>
		private void OnInitModule()
		{
            Singleton<SocketModule>.Ins.AddResponser<PetResponser>();
			ManagedSingleton<PetAbsData>.Ins.Initialize();
            BaseRequester<PetRequester>.Ins.Initialize();
        }
    }
}
