using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The actor, growth, settings and chat windows' own features, from their buttons after a login with every system open.</summary>
    public class ActorGrowthTests
    {
        private static void Press(string name, Transform under = null)
        {
            Button button = FeatureWindowTests2.Entry(name, under);
            Assert.NotNull(button);
            button.onClick.Invoke();
        }

        private static T Window<T>() where T : Window, new() => FeatureWindowTests2.Window<T>();

        /// <summary>The requests of this module and message sent since `from` (waits for one).</summary>
        private static RpgServer.Request Sent(RpgServer server, int from, int modId, int messageId)
        {
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(from).Any(r => r.ModId == modId && r.MessageId == messageId)));
            return server.Received.Skip(from).Last(r => r.ModId == modId && r.MessageId == messageId);
        }

        /// <summary>The list's drawn cells that hold data.</summary>
        private static LoopScrollCellItemDelegate[] Cells(Transform list)
        {
            var cells = list.GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => cells.GetAllCellItemDelegate().Any(c => c.Data != null)));
            return cells.GetAllCellItemDelegate().Where(c => c.Data != null).ToArray();
        }

        private static bool Closed(BaseView view) => view.State == ViewState.Hidden || view.State == ViewState.Desotryed;

        private static void Tap(LoopScrollCellItemDelegate cell) => cell.Transform.GetComponent<Button>().onClick.Invoke();

        /// <summary>
        /// The server's weapon spirit bag (5/1: spirit 3001 of race 1, star 1, worn by none); the actor
        /// window's weapon spirit button opens the weapon spirit window on all races, whose list holds
        /// it; its cell and the wear button open the actor choice, whose actor 1 and wear button send
        /// the wear (88/2: bag slot 0, actor 1); the server's answer (88/5) closes the choice and marks
        /// the spirit's cell worn.
        /// </summary>
        [Fact]
        public void TheWeaponSpiritWindowWearsASpiritOnAnActor()
        {
            RpgServer server = FeatureWindowTests2.AllSystemsOpen(300, 88);
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 3001, Count = 1, WeaponSoul = new WeaponSoulProto { Star = 1, ActorId = -1 } });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.weaponSpirit, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.WeaponSpiritCount == 1));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("WeaponSpirit_Btn", actors.Transform);
            WeaponSpiritWindow window = Window<WeaponSpiritWindow>();
            var cell = Cells(window.Transform.Find("MainArea/Container/bag_scroll")).Single();
            Tap(cell);
            Press("wear_btn", window.Transform);
            WeaponSpiritActorSelectWindow choice = Window<WeaponSpiritActorSelectWindow>();
            Tap(Cells(choice.Transform.Find("MainArea/Container/ActorPack")).Single());
            int asked = server.Received.Count;
            Press("wear_btn", choice.Transform);
            Assert.Equal(new byte[] { 0, 1 }, Sent(server, asked, 88, 2).Body);
            server.Send(RpgStart.Account, 88, 5, 0, 1);
            Assert.True(RpgStart.RunUntil(() => Closed(choice)));
            Assert.True(RpgStart.RunUntil(() => cell.Transform.Find("actor_bg_img").gameObject.activeSelf));
            FeatureWindowTests2.Back(window);
            FeatureWindowTests2.Back(actors);
        }
    }
}
