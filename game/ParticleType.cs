using UnityEngine;

/// <summary>
/// Define the effect for a particle.
/// 粒子特效类型
/// </summary>
public enum ParticleType
{
    /// <summary>
    /// 金币跳动轨迹的粒子特效
    /// </summary>
    fx_jinbi_trail,
    /// <summary>
    /// 金币破碎的粒子特效
    /// </summary>
    fx_jinbi_hit,
    /// <summary>
    /// 游戏开始进入关卡 
    /// </summary>
    fx_start,
    /// <summary>
    /// 关卡已经解锁后，在关卡选择界面的pin上
    /// </summary>
    fx_lock,
    /// <summary>
    /// 关卡选择界面上的具体关卡pin的金色外光粒子特效
    /// </summary>
    fx_jinbi_glow,

}
