using EvdeRia;
using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 广告结果回调
    /// </summary>
    public delegate void ADResultCallback(ADResult result);

    /// <summary>
    /// 商店格子被点选
    /// </summary>
    public delegate void SelectedDelegate(RowCellView rowCellView);

    /// <summary>
    /// 格子数据的选中状态变了
    /// </summary>
    public delegate void SelectedChangedDelegate(bool selected);
}

/// <summary>
/// 主角用的委托（PlayerEntity 里 using static DelegatesHub）
/// </summary>
public static class DelegatesHub
{
    /// <summary>
    /// 触发器进入
    /// </summary>
    public delegate void TriggerEnter(Collider other);

    /// <summary>
    /// 碰到有效果的物体
    /// </summary>
    public delegate void ShouldEffectEnter(IShouldEffect effect);

    /// <summary>
    /// 时尚等级变化（新等级，旧等级）
    /// </summary>
    public delegate void FashionLevelChanged(int level, int lastLevel);
}
