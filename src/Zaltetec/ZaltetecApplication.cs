/*
 * ZaltetecApplication is a thin managed wrapper over a native Engine.Application pointer. The
 * pointer is either created from the core handle of an IxteTorCore or adopted through the internal
 * constructor. Each public method passes its arguments to that pointer and returns the native
 * result unchanged. Frame control, key and mouse queries, cursor and window commands, fullscreen
 * texture drawing and callback registration all act on the same native object. Bool results and
 * parameters are marked as one-byte values for interop, and [IgnoreMember] keeps the pointer out
 * of MessagePack serialization.
 */
using MessagePack;
using System.Runtime.InteropServices;

namespace Zaltetec
{
	/// <summary>エンジンの基幹クラス</summary>
	public class ZaltetecApplication
	{
		#region 内部ポインタ
		/// <summary>非公開</summary>
		[IgnoreMember]
		internal unsafe Engine.Application* application;

        /// <summary>非公開</summary>
		internal virtual unsafe void SetInternal(Engine.Application * application) {
			this.application = application;
		}
		
		/// <summary>非公開</summary>
		internal unsafe Engine.Application * GetInternal() {
			return this.application;
		}
		#endregion

		/// <summary>コンストラクタ</summary>
		public unsafe ZaltetecApplication(IxteTorCore engine) {

            // Reads engine.enginecore first, so a null engine throws NullReferenceException before
            // any native object is requested.
            SetInternal( Engine.Application.create( engine.enginecore));
		}
		
		//以下非公開メソッド
		
		/// <summary>コンストラクタ</summary>
		internal unsafe ZaltetecApplication(Engine.Application* input) {
			SetInternal(input);
		}
        #region アプリケーションの管理

        /// <summary>アプリケーションを更新</summary>
        public unsafe void Update(float dt)
        {

            // dt is passed through as given, with no clamping or unit conversion on the managed
            // side.
            application->Update(dt);

        }
        /// <summary>フレーム更新開始</summary>
        public unsafe void StartFrame()
        {

            application->StartFrame();
        }/// <summary>フレーム更新終了</summary>
        public unsafe void EndFrame()
        {

            application->EndFrame();
        }
        #endregion

        #region キー

        /// <summary>キーが押されているか</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool KeyDown(int key)
        {

            // Key, button and wheel arguments are raw ints passed through untouched, so which
            // codes are valid is decided natively and not checked here.
            return application->KeyDown(key);
        }

        /// <summary>キーがこのフレームで押されたか</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool KeyPressed(int key)
        {

            return application->KeyPressed(key);
        }

        /// <summary>キーがこのフレームで離されたか</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool KeyReleased(int key)
        {

            return application->KeyReleased(key);
        }

        #endregion

        #region マウスボタン

        /// <summary>ボタンが押されているか</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseDown(int button)
        {

            return application->MouseDown(button);
        }

        /// <summary>ボタンがこのフレームで押されたか</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MousePressed(int button)
        {

            return application->MousePressed(button);
        }

        /// <summary>ボタンがこのフレームで離されたか</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseReleased(int button)
        {

            return application->MouseReleased(button);
        }

        /// <summary>マウスホイールがスクロールしたか</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MouseWheelScroll(int mouseWheel)
        {

            return application->MouseWheelScroll(mouseWheel);
        }
/// <summary>マウスカーソルを非表示にする</summary>
        public unsafe void SetCursorHidden([MarshalAs(UnmanagedType.U1)] bool hidden)
        {

            application->SetCursorHidden(hidden);
        }
        /// <summary>ウィンドウにドラッグ命令(マウスボタンが離されるまで移動)</summary>
        public unsafe void StartDragWindow()
        {

            application->StartDragWindow();
        }

        #endregion

        #region システム

        /// <summary>テクスチャ全画面表示</summary>
        public unsafe void RenderTextureFullscreen(ZaltetecTexture texture, [MarshalAs(UnmanagedType.U1)] bool sRGB)
        {

            // Only the texture's native pointer crosses over, so texture must be non-null, and
            // sRGB is marshalled as a single byte.
            application->RenderTextureFullscreen(texture.texture, sRGB);
        }

        /// <summary>アプリケーションのサイズが変更</summary>
        public unsafe void SetOnSizeChanged(ZaltetecDelegate function)
        {

            // Only what function.ToFunctionPointer() returns reaches native code, so the delegate
            // must stay reachable while it is registered, or the callback may point at freed memory.
            application->SetOnSizeChanged(function.ToFunctionPointer());
        }

        /// <summary>メモリに登録されているすべての関数ポインタを解除</summary>
        public unsafe void ClearCallbacks()
        {

            // Per its summary, this releases every function pointer registered earlier, including
            // the one passed in through SetOnSizeChanged.
            application->ClearCallbacks();
        }
        #endregion

    }
}
