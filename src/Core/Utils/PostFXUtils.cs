/*
 * Runs timed full-screen effects, a fading gray and a radial blur, from static state that the
 * static update method advances by Time.deltaTime. Requests arrive through postFXRadialBlur,
 * postFXGray and stopPostFX, which set the static timers and the effect type. update turns that
 * state into calls on the single component that getPostFX attaches to the main camera on first
 * use. That component keeps the current effect type and strength, and OnRenderImage pushes them
 * into m_Material when it blits the frame. update must be called once per frame for the timers to
 * count real seconds.
 */
using UnityEngine;

namespace Core.Utils {
	public class PostFXUtils : MonoBehaviour {
		public const int POST_FX_OFF = 0;
		public const int POST_FX_RADIAL_BLUR = 1;
		public const int POST_FX_GRAY = 2;
		
		private static PostFXUtils _instance;

		private int _postType = 0;

		//静态的

		private static Material m_Material = null;

		//post fx 参数
		private Vector3 _pos;

		private float _value = 0f;

		//控制
		private static float _time = 0;
		private static float _timer = 0f;
		private static float _pow = 0f;
		private static float _amount = 0f;
		private static int _type = 0;
		private static Vector2 _center;

		
		private static float _gray_delay_time = 0f;
		private static float _gray_from = 1f;
		private static float _gray_to = 0f;
		private static bool _gray_autoend = false;


		/// <summary>
		/// Returns null when no instance exists yet and there is no main camera.
		/// </summary>
		public static PostFXUtils getPostFX() {
			if (_instance == null && Camera.main != null) {
				_instance = Camera.main.gameObject.AddComponent<PostFXUtils>();
			}
			return _instance;
		}

		public static void postFXRadialBlur(float time, float pow, float amount, Vector2 center) {
			// The request is ignored while a radial blur is already running or when time is not
			// positive.
			if (_type != POST_FX_RADIAL_BLUR && time > 0f) {
				_type = POST_FX_RADIAL_BLUR;
				_time = _timer = time;
				_amount = amount;
				_pow = pow;
				_center = center;
			}
		}
		
		public static void postFXGray(float delayTime,float lastTime, float from, float to, bool auto_end) {
			// A non-positive duration with auto_end only switches the component off and leaves the
			// static timers and type unchanged.
			if (lastTime <= 0f) {
				if (auto_end) {
					getPostFX().setPostFX(0);
					return;
				}
			}
			// A gray request with no delay restarts a running gray by resetting the type to off,
			// so the block below runs again.
			if (delayTime <= 0f && _type == POST_FX_GRAY) {
				stopPostFX();
			}
			if (_type != POST_FX_GRAY) {
				_type = POST_FX_GRAY;
				_time = _timer = lastTime;
				_gray_delay_time = delayTime;
				// With no delay the gray is applied at once; otherwise update applies it when the
				// delay runs out.
				if (_gray_delay_time == 0) {
					getPostFX().setPostFX(POST_FX_GRAY);
					getPostFX().setPostFx_Gray(from);
				}
					
				_gray_from = from;
				_gray_to = to;
				_gray_autoend = auto_end;
			}
		}

		public static void stopPostFX() {
			_type = POST_FX_OFF;
			getPostFX().setPostFX(0);
		}

		public static void update() {
			if (_type == POST_FX_GRAY) {
				if (_gray_delay_time > 0f) {
					_gray_delay_time -= Time.deltaTime;
					if (_gray_delay_time <= 0f) {
						getPostFX().setPostFX(POST_FX_GRAY);
						getPostFX().setPostFx_Gray(_gray_from);
					}
				} else if (_time > 0f) {
					_timer -= Time.deltaTime;
					if (_timer <= 0f) {
						_time = 0f;
						getPostFX().setPostFx_Gray(_gray_to);
						if (_gray_autoend) {
							getPostFX().setPostFX(0);
							
						}
					} else {
						// Blends linearly from start to end as the timer runs down; for example,
						// from 1 to 0 over 2 s with 0.5 s left gives 1 + (0 - 1) * 0.75 = 0.25.
						float value = _gray_from + (_gray_to - _gray_from) * (1 - _timer / (_time));
						getPostFX().setPostFx_Gray(value);
					}
				}
			} else if (_type == POST_FX_RADIAL_BLUR) {
				if (_time > 0) {
					_timer -= Time.deltaTime;
					if (_timer <= 0f) {
						_time = 0f;
						_type = POST_FX_OFF;
						getPostFX().setPostFX(0);
					} else {
						// Blur strength decays from the full amount toward zero; for example, pow
						// 2 with half the time left gives 0.25, so an amount of 10 becomes 2.5.
						float value = Mathf.Pow(_timer / _time, _pow);
						getPostFX().setPostFX_RadialBlur(_center, _amount * value);
					}
				}
			}
		}

		//设置
		private void setPostFx_Gray(float value) {
			_value = value;
		}


		private void setPostFX_RadialBlur(Vector2 center, float amount) {
			_pos = center;
			_value = amount;
			if (_postType != POST_FX_RADIAL_BLUR) {
				setPostFX(POST_FX_RADIAL_BLUR);
			}
		}



		//运行状态

		public void setPostFX(int type) {
			this.enabled = false;
			// Material setup runs only when the requested type differs from the current one.
			if (_postType != type) {
				if (this.enabled != true) {
					this.enabled = true;
				}
				_postType = type;
				initMaterial(_postType);
			}
		}

		protected  void initMaterial(int type) {
			switch (type) {
				case POST_FX_OFF:
					//从开始到这里,要去关掉FX.
					m_Material = null;
					this.enabled = false;
					break;
				case POST_FX_RADIAL_BLUR:
					break;
				case POST_FX_GRAY:
					break;
				default:
					break;
			}
		}

		// Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			if (m_Material != null) {
				const int bowWidth = 512;
				const int bowHeight = 256;
				// The frame is first copied into a 512x256 bilinear temporary target that the
				// material reads, and that target is released in the same call.
				RenderTexture renderTarget = RenderTexture.GetTemporary (bowWidth, bowHeight, 0);
				renderTarget.filterMode = FilterMode.Bilinear;
				Graphics.Blit(source,renderTarget);
				setMatValue(renderTarget);
				Graphics.Blit (renderTarget,destination,m_Material);
				RenderTexture.ReleaseTemporary (renderTarget);
			}
		}

		//修改shader的参数.
		private void setMatValue(RenderTexture buffer) {

			switch (_postType) {
				case PostFXUtils.POST_FX_RADIAL_BLUR:
					//需要数据.
					m_Material.SetTexture ("_MainTex", buffer);
					m_Material.SetVector ("_CenterPos", _pos);
					m_Material.SetFloat ("_Amount", _value);
					break;
				case PostFXUtils.POST_FX_GRAY:
					m_Material.SetFloat ("_Amount", _value);
					break;
			}
		}
		
	}
}
