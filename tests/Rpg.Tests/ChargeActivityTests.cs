using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using Proto;
using StandIns;
using UnityEngine;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>
    /// The continuous charge (108) and the accumulated charge (109), each opened from the entrance's item
    /// on the server's activity, each claiming a prize.
    /// </summary>
    public class ChargeActivityTests : ExceptionWatch
    {
        /// <summary>Every system open, the module's start answered by the stand-in (none on); exceptions counted from here.</summary>
        private RpgServer Open(int modId)
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, modId);
            Assert.True(RpgStart.RunUntil(() => server.Received.Any(r => r.ModId == modId && r.MessageId == 0)));
            errors.Clear();
            return server;
        }

        /// <summary>
        /// The continuous charge: on the server's activity (43/0: 6 yuan a day, its one day charged 6, that
        /// day's prize 100 of item 1 unclaimed; its title, tab and backgrounds), the entrance's item opens its
        /// window, whose day's get button sends the claim (43/1); the server's answer (43/2) is shown.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheContinuousChargeAndClaimsADay()
        {
            RpgServer server = Open(43);
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var charged = new ChargeQueueRecordProto { PrizeStatus = Google.Protobuf.ByteString.CopyFrom(new byte[1]) };
            charged.TotalRmb.Add(6);
            var queue = new ChargeQueueProto { Id = 1 };
            queue.Charge.Add(charged);
            server.Send(RpgStart.Account, 43, 0, queue, now - 3600000, now + 86400000, ActivityHallTests.Prize(1, 10), 1,
                6, 1, ActivityHallTests.Prize(1, 100), 3, "连续充值", "108", "top=bg=bottom");
            Assert.True(RpgStart.RunUntil(() => ContinuteChargeData.Ins.RMB == 6));
            ActivityHallTests.Enter(server, SystemId.CONTINUTECHARGE);
            ContinuteChargeWindow window = MainViewEntryTests.Window<ContinuteChargeWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            MainViewEntryTests.Press("GetImaBg", window.Transform);
            Assert.True(ActivityHallTests.Sent(server, asked, 43, 1));
            server.Send(RpgStart.Account, 43, 2, 0, 0, 1, ActivityHallTests.Prize(1, 100));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(ActivityHallTests.PrizeShown("100"));
            ActivityHallTests.EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The accumulated charge: on the server's activity (37/0: 6 yuan charged, a free prize, one total of
        /// 6 yuan for 50 of item 1, unclaimed; its title, tab and backgrounds), the entrance's item opens its
        /// window, whose total's get button sends the claim (37/1); the server's answer (37/2) is shown.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheAccumulatedChargeAndClaimsATotal()
        {
            RpgServer server = Open(37);
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var rebate = new ChargeRebateProto { Id = 1, Rmb = 6, PrizeStatus = Google.Protobuf.ByteString.CopyFrom(new byte[1]) };
            server.Send(RpgStart.Account, 37, 0, rebate, now - 3600000, now + 86400000, ActivityHallTests.Prize(1, 10), 1,
                1, 6, ActivityHallTests.Prize(1, 50), 3, "累计充值", "109", "top=bg=bottom");
            Assert.True(RpgStart.RunUntil(() => AccumulativeRebateData.Ins.GetFirstInfo()?.TotalRMB == 6));
            ActivityHallTests.Enter(server, SystemId.ACCUMULATEDCHARGE);
            AccumulativeRebateWindow window = MainViewEntryTests.Window<AccumulativeRebateWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            MainViewEntryTests.Press("GetBtn", window.Transform);
            Assert.True(ActivityHallTests.Sent(server, asked, 37, 1));
            server.Send(RpgStart.Account, 37, 2, 1, 1, ActivityHallTests.Prize(1, 50));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(ActivityHallTests.PrizeShown("50"));
            ActivityHallTests.EntranceOver(server);
            NoExceptions();
        }
    }
}
