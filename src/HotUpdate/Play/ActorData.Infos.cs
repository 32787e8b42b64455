/*
 * Holds the client-side records for actors and teams. ActorInfo joins a server card proto with its
 * config row and the slot picked for the actor's race. AttrInfo pairs a power value with an
 * attribute set. TeamCell pairs a team id with a slot index.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
public class ActorInfo
{
    // 休闲资料
    public ActorCardProto proto;

    // 配置资料
    public ActorDB db;

    // 所在的队伍id
    public List<int> teamIds;

    // 援护队伍id
    public List<int> assistTeamIds;

    // 第几个格子
    public int cellId;
    public int assistCellId;

    /// <summary>
    /// Builds an actor from config alone, so proto stays null until a card is given.
    /// </summary>
    public ActorInfo(ActorDB db) {
        this.db = db;
        // The slot comes from ActorData's race lookup, so the ActorData singleton must already
        // exist when any ActorInfo is built.
        cellId = ManagedSingleton<ActorData>.Ins.GetCellIdByRace(db.race);
    }

    public ActorInfo(ActorCardProto Proto, ActorDB db) {
        proto = Proto;
        this.db = db;
        cellId = ManagedSingleton<ActorData>.Ins.GetCellIdByRace(db.race);
    }
}

public class AttrInfo
{
        /// <summary>
        ///     战力
        /// </summary>
        public BigInt power;
        /// <summary>
        ///     属性列表
        /// </summary>
        public Attribute attrData;

        public AttrInfo(BigInt power, Attribute attrData) {
                this.power = power;
                this.attrData = attrData;
        }
}

public class TeamCell
{
        /// <summary>
        /// 队伍ID
        /// </summary>
        public int teamid;
        /// <summary>
        /// 第几个格子
        /// </summary>
        public int cell;

        public TeamCell(int id,int idx) {
                this.teamid = id;
                this.cell = idx;
        }
}
}
