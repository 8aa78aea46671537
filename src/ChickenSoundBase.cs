using UnityEngine;
using UnityEngine.UI;

public class ChickenSoundBase : MonoBehaviour
{
    #region 变量

    /// <summary>
    /// 用于定义三种动物的编号(鸡:0, 乌龟:1, 兔子:2)
    /// </summary>
	[Header("鸡的皮肤编号: ")]
	public int skinIndex = 0;

    /// <summary>
    /// 每一帧动物播放动画累加的时间
    /// </summary>
	protected float aniDelta = 0;

    /// <summary>
    /// 表示鸡的跑立, 两个动画的的当前帧下标
    /// </summary>
	public int runIndex = 0;

	#region 说话声壮移动距离最小值
	/// <summary>
	/// 说话声壮移动距离最小值
	/// </summary>
	protected const float _moveMinVolume = 6;
	#endregion

	#region 说话声壮移动距离最大值
	/// <summary>
	/// 说话声壮移动距离最大值
	/// </summary>
	protected const float _moveMaxVolume = 50;
	#endregion

	#region 说话声壮跳跃距离最小值
	/// <summary>
	/// 说话声壮跳跃距离最小值
	/// </summary>
	protected const float _jumpMinVolume = 50;
	#endregion

	#region 说话声壮跳跃距离最大值
	/// <summary>
	/// 说话声壮跳跃距离最大值
	/// </summary>
	protected const float _jumpMaxVolume = 70;
	#endregion
	
    /// <summary>
    /// 角色移动的水平分速度
    /// </summary>
	protected float moveSpeedX = 0;

    /// <summary>
    /// 角色移动的垂直分速度
    /// </summary>
	protected float moveSpeedY = 0;

    /// <summary>
    /// 水平方向上移动的最大速度上限
    /// </summary>
	[Header("水平移动上限: ")]
	public float speedLimitX = 1.5f;

    /// <summary>
    /// 垂直方向上移动的最大速度上限
    /// </summary>
	[Header("起跳高度上限: ")]
	public float speedLimitY = 2;
   
    /// <summary>
    /// 弹簧跳跃的初速度
    /// </summary>
	[Header("弹簧跳高度: ")]
	public float springJumpHeight = 3;

    /// <summary>
    /// 重力加速度
    /// </summary>
	[Header("重力加速度: ")]
	public float gravity = 1;

	[Header("跑动动画速度: ")]
	public float aniFPS = 10;
	
	/// <summary>
	/// 角色实际跑的图片数 - 1
	/// </summary>
	protected int loopFrame = 3;
#endregion

    #region 方法

    /// <summary>
    /// 鸡的跑动动画的下标
    /// </summary>
    protected int RunIndex {
		get {
			return runIndex;
		}
		set {
			if (value >= loopFrame)
				value = 0;
			runIndex = value;
		}
	}

    /// <summary>
    /// 麦克风音量
    /// </summary>
	public float volume {
		get {
			return MicroPhoneInput.Instance.Volume;
		}
	}
#endregion
}
