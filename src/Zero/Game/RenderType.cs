using UnityEngine;
using Zero.Utils;
using Zero.Game.Role;
using Zero.Game.Consts;
using ProtoBuf;
using Zero.ZeroEngine.Base;

namespace Zero.Game
{
    /// <summary>
    /// Kind of scene entity; DummyRender has no presentation object, so code that reaches for its
    /// visual object must allow for that.
    /// </summary>
    public enum RenderType
    {
        /// <summary>
        /// 普通实体
        /// </summary>
        BaseRender,
        /// <summary>
        /// 角色实体
        /// </summary>
        RoleRender,
        /// <summary>
        /// 模型实体
        /// </summary>
        ModelRender,
        /// <summary>
        /// 触发实体
        /// </summary>
        TriggerRender,
        /// <summary>
        /// 通用实体
        /// </summary>
        AllRender,
        /// <summary>
        /// 虚拟实体，场景渲染时将位置映射成虚拟实体的位置
        /// 并且该实体没有创建表现层对象
        /// </summary>
        DummyRender,
    }
}
