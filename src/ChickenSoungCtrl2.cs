/*
 * Drives a microphone-controlled player character. Once isStart is set, each frame compares the
 * inherited volume with move and jump thresholds; a slider value, saved in PlayerPrefs, shifts
 * those thresholds. Enough volume eases horizontal speed toward speedLimitX and spawns sound
 * effects, and a louder sound starts a jump from rest. The character walks right until its local x
 * reaches -100, after which the level transform scrolls left instead. Physics callbacks score
 * landings, follow moving platforms and react to springs, spikes and water, and OverGame ends the
 * run and shows the result screen after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ChickenSoungCtrl2 : ChickenSoundBase
{
	public enum State
	{
		idle,
		run,
		jumpUp,
		jumpDown,
		die
	}

	public State _state;

	public State state
	{
		get
		{
			return this._state;
		}
		set
		{
			if (this._state != value)
			{
			    this._state = value;
			}
		}
	}

	public Slider slider;
	/// <summary>
	/// Thresholds move with the slider value and match the base fields at 0.5. For example, a value
	/// of 0.25 adds 1 to the move minimum and 15 to the jump minimum, so a lower value needs a
	/// louder sound.
	/// </summary>
	protected float moveMinVolume
	{
		get
		{
			return (0.5f - lingmin)*4 + _moveMinVolume;
		}
	}

	protected float moveMaxVolume
	{
		get
		{
			return (0.5f - lingmin)*20 + _moveMaxVolume;
		}
	}
	protected float jumpMinVolume
	{
		get
		{
			return (0.5f - lingmin) * 60 + _jumpMinVolume;
		}
	}
	protected float jumpMaxVolume
    {
		get
		{
			return _jumpMaxVolume;
		}
	}

	protected float _lingmin;

	/// <summary>
	/// Reading any threshold syncs this value from the slider and writes it to PlayerPrefs whenever
	/// it changed. Start must assign slider first, because Update reads the thresholds every frame.
	/// </summary>
	protected float lingmin
	{
		get
		{
			if(_lingmin != slider.value)
			{
				_lingmin = slider.value;
				PlayerPrefs.SetFloat("lingmin", _lingmin);
			}
			return _lingmin;
		}
	}

	private Rigidbody2D rigid;

	public Image chickenImg;
	/// <summary>
	/// Indices 0 and 1 are the run frames, 2 is the standing image (the same as the starting
	/// sprite), 3 is rising and 4 is the death image.
	/// </summary>
	private Sprite[] chickenSprites = new Sprite[5];
	
	public bool isStart = false;

	Transform level;

	bool isFinish = false;

	bool isOver = false;

	public static ChickenSoungCtrl2 Instance;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	private void Start()
	{
		rigid = GetComponent<Rigidbody2D>();
		rigid.gravityScale = this.gravity;
		state = State.idle;

		_lingmin = PlayerPrefs.GetFloat("lingmin", 0.5f);
		slider.value = _lingmin;

		skinIndex = GlobalData.Instance.curUsePlayerIndex;
		chickenImg.sprite = ImageLib.Instance.GetPlayerImg(string.Format("img_{0}_{1}", skinIndex, 0));
		chickenSprites[0] = ImageLib.Instance.GetPlayerImg(string.Format("img_{0}_{1}", skinIndex, 1));
		chickenSprites[1] = ImageLib.Instance.GetPlayerImg(string.Format("img_{0}_{1}", skinIndex, 2));
		chickenSprites[2] = ImageLib.Instance.GetPlayerImg(string.Format("img_{0}_{1}", skinIndex, 0));
		chickenSprites[3] = ImageLib.Instance.GetPlayerImg(string.Format("img_{0}_{1}", skinIndex, 3));
		chickenSprites[4] = ImageLib.Instance.GetPlayerImg(string.Format("img_{0}_{1}", skinIndex, 4));
	}

	public Image micSprite;
	private Color hideMicColor = new Color(1,1,1,0.3f);
	private Color showMicColor = new Color(1,1,1,0.9f);
	public GameObject sound;
	GameObject soundTmp;

	float addSpeed = 0.2f;

	bool isCreateSoundSprite = false;

    /// <summary>
    /// Spawns one sound effect every 0.1 s near the character, offset by an integer from -20 to 19.
    /// Update starts and stops it by name, and isCreateSoundSprite prevents a second copy from
    /// running.
    /// </summary>
    IEnumerator CreateSoundSprite()
	{
		while (true)
		{
			soundTmp = GameObject.Instantiate(sound);
			soundTmp.transform.SetParent(this.transform.parent);
			soundTmp.transform.localPosition = this.transform.localPosition + Vector3.right * Random.Range(-20, 20);
			soundTmp.transform.localScale = Vector3.one;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void SetLevelTrans(Transform t)
	{
		level = t;
	}

	private void Update()
	{
		if (isStart)
		{
			if (!isFinish && !isOver)
			{
				//处理麦克风的提示
				if (volume < moveMinVolume)
				{
					micSprite.color = hideMicColor;
					if (isCreateSoundSprite)
					{
						isCreateSoundSprite = false;
						StopCoroutine("CreateSoundSprite");
					}
				}
				else
				{
					micSprite.color = showMicColor;
					micSprite.transform.DOShakePosition(0.03f, 3f, 10, 90f);
					if (!isCreateSoundSprite)
					{
						isCreateSoundSprite = true;
						StartCoroutine("CreateSoundSprite");
					}
				}
			}
			else
			{
				if (isOver)
				{
					chickenImg.sprite = chickenSprites[4];
				}
				if (isCreateSoundSprite)
				{
					isCreateSoundSprite = false;
					StopCoroutine("CreateSoundSprite");
				}
				return;
			}


			if (volume < moveMinVolume)
			{
				//做减速处理
				targetX = Mathf.SmoothDamp(moveSpeedX, 0, ref tmpF, addSpeed);

				// Snapping small speeds to exactly 0 lets the moveSpeedX == 0 check below reach
				// the idle state.
				if (targetX < 0.1f)
				{
					targetX = 0;
				}
            }
			else
			{
				//加速
				targetX = Mathf.SmoothDamp(moveSpeedX, speedLimitX, ref tmpF, addSpeed);
			}

			//x轴速度
			moveSpeedX = targetX;

			// Left of x = -100 the character itself walks right; past that point the level scrolls
			// left under it instead.
			if(transform.localPosition.x < -100)
			{
				transform.Translate(Vector3.right * moveSpeedX * Time.deltaTime);
            }
			else
			{
				level.transform.Translate(Vector3.left * moveSpeedX * Time.deltaTime);
				//根据是否在移动地板上处理位置移动

				if (isInMoveGround)
				{
					Debug.Log("move");
					transform.Translate(Vector3.right * moveSpeedX * Time.deltaTime);
                }
				else
				{
					// Off a moving platform, the character drifts back left at 20% of the scroll
					// speed and is clamped at -100.
					if (transform.localPosition.x > -100)
					{
						transform.Translate(Vector3.left * moveSpeedX * 0.2f * Time.deltaTime);
						if (transform.localPosition.x < -100)
						{
							transform.localPosition = new Vector3(-100, transform.localPosition.y, transform.localPosition.z);
						}
					}
				}
			}

			if (this.state == State.idle || this.state == State.run)
			{
				if (volume < jumpMinVolume)
				{
					moveSpeedY = 0;
                }
				else
				{
					targetY = speedLimitY;
					//起跳的时候保存速度给y轴
					moveSpeedY = targetY;

					//跳跃
					if (rigid.velocity.y == 0)
					{
						Jump(moveSpeedY);
					}
				}
			}

			if (rigid.velocity.y > 0)
			{
				this.state = State.jumpUp;
				chickenImg.sprite = chickenSprites[3];
			}
			else
			{
				if (rigid.velocity.y < 0)
				{
					this.state = State.jumpDown;
				}
				else if(rigid.velocity.y == 0)
				{
					this.state = State.run;
					if(moveSpeedX == 0)
					{
						this.state = State.idle;
					}
				}

				// The run frames advance at aniFPS while the character moves horizontally or
				// falls.
				if (moveSpeedX != 0 || rigid.velocity.y != 0)
				{
					aniDelta += Time.deltaTime;
					if (aniDelta > 1f / aniFPS)
					{
						aniDelta = 0f;
						chickenImg.sprite = chickenSprites[RunIndex];
						RunIndex += 1;
					}
				}
				else
				{
					chickenImg.sprite = chickenSprites[2];
				}
			}
		}
	}
	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("JumpSpring"))
		{
			JumpSpring();
			other.transform.GetComponent<SpringCtrl_0>().TriggerSpring();
		}
		if (other.CompareTag("Spine"))
		{
			TriggerSpine();
		}
		// The isOver check stops water from ending an already finished run a second time.
		if(other.CompareTag("Water") && !isOver)
		{
			OverGame();
			SoundMgr.Instance.PlaySound(SoundMgr.dropWaterName);
		}
    }
	public void TriggerSpine()
	{
		// The isOver check stops a second game over when the body and its trigger touch the spikes
		// in the same step.
		if (isOver)
		{
			return;
		}
		OverGame(true);
		SoundMgr.Instance.PlaySound(SoundMgr.spineName);
	}
	Transform preGroundTrans;
	private void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.CompareTag("Ground"))
		{
			EnterGround();
			// A landing scores only when it is on a different ground object from the last one, and
			// the first landing never scores. For example, landing on A, B, B, A adds 0, 1, 0, 1.
			if (preGroundTrans != other.gameObject.transform)
			{
				if (preGroundTrans != null)
				{
					GameUIScore.Instance.AddScore();
                }
				preGroundTrans = other.gameObject.transform;
            }
        }
		else if(other.gameObject.CompareTag("MoveGround"))
		{
			// Reparenting to the platform's parent lets the character ride along with it;
			// OnCollisionExit2D moves it back under EndlessMapMgr.
			transform.SetParent(other.transform.parent);
			EnterGround();
			if (preGroundTrans != other.gameObject.transform)
			{
				if (preGroundTrans != null)
				{
					GameUIScore.Instance.AddScore();
				}
				preGroundTrans = other.gameObject.transform;
			}
			isInMoveGround = true;
		}
		else if(other.gameObject.CompareTag("Bridge"))
		{
			other.gameObject.GetComponent<Bridge>().TriggerPlayer();
		}
	}
	bool isInMoveGround = false;
	private void OnCollisionExit2D(Collision2D other)
	{
		if (other.gameObject.CompareTag("Ground"))
		{
			ExitGround();
		}
		else if (other.gameObject.CompareTag("MoveGround"))
		{
			transform.SetParent(EndlessMapMgr.Instance.transform);
			ExitGround();
			isInMoveGround = false;
        }
	}

	private void Jump(float speed)
	{
		Debug.Log("跳");
		// Setting a small upward velocity makes the zero-velocity jump check fail on the following
		// frames, so one loud sound cannot queue several forces.
		rigid.velocity = new Vector2(rigid.velocity.x, 0.1f);
		rigid.AddForce(Vector2.up*speed*100);
		this.state = State.jumpUp;
	}

	private void JumpSpring()
	{
		Debug.Log("弹跳");
		rigid.velocity = new Vector2(rigid.velocity.x, 0.1f);
		rigid.AddForce(Vector2.up * springJumpHeight * 100);
	}

	private void JumpFinish()
	{
		Debug.Log("弹跳");
		rigid.velocity = new Vector2(0, 0);
		rigid.AddForce(Vector2.up * 3 * 100);
	}

	/// <summary>
	/// Zeroing vertical velocity on landing makes jumping possible again. When isFinish is set, the
	/// character instead stops and does a small fixed hop.
	/// </summary>
	private void EnterGround()
	{
		Debug.Log("触地");
		if (!isFinish)
		{
			rigid.velocity = new Vector2(rigid.velocity.x, 0);
        }
		else
		{
			this.state = State.idle;
			moveSpeedX = 0;
			rigid.velocity = new Vector2(0, 0);
			JumpFinish();
		}
	}
	private void ExitGround()
	{
		Debug.Log("脱离地面");
		// The jumpUp state blocks voice jumps until Update sees zero vertical velocity and resets
		// the state to run or idle.
		this.state = State.jumpUp;
	}

	Vector3 tmp;
	float tmpF;

	float targetX;
	float targetY;

	public void OverGame(bool isSpine = false)
	{
		isOver = true;
		rigid.velocity = Vector2.zero;
		// The body needs at least two BoxCollider2D components; both are switched off so nothing
		// else touches it.
		GetComponents<BoxCollider2D>()[0].enabled = false;
		GetComponents<BoxCollider2D>()[1].enabled = false;
		// Spikes bounce the character up and let gravity take it down. Water hides the image and
		// removes gravity so it stays in place.
		if(isSpine)
		{
			rigid.AddForce(Vector2.up * 1.5f * 100);
		}
		else
		{
			chickenImg.enabled = false;
			rigid.gravityScale = 0;
		}
		chickenImg.sprite = chickenSprites[4];

		this.state = State.die;
		transform.GetChild(0).gameObject.SetActive(false);
		GlobalData.Instance.isSuccess = false;
		GameUIScore.Instance.CommitScore();

		StartCoroutine(WaitForShowEnd());
    }

	/// <summary>
	/// The result screen is pushed 0.5 s after the run ends, and the body is stopped and hidden 1 s
	/// after that.
	/// </summary>
	private IEnumerator WaitForShowEnd()
	{
		transform.root.Find("EndlessModeView").GetComponent<EndlessModeView>().ShowBG(false);
		yield return new WaitForSeconds(0.5f);
		micSprite.DOFade(0, 0.3f);
		MonoSingleton<ContextManager>.Instance.Push(new EndlessResultContext());
		yield return new WaitForSeconds(1f);
		rigid.velocity = Vector2.zero;
		chickenImg.enabled = false;
		rigid.gravityScale = 0;
	}



}
