using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using bririlin.unity.form;
using mySystem.ui;
using UnityEngine;
using Xunit;
using FormManager = form.FormManager;
using Graphics = mySystem.ui.Graphics;

namespace Appli.Tests
{
	/// <summary>The form stack, key edges, touch areas, drawing, TextLayout and dialogs, driven through
	/// Host.Frame() on the camera and app objects (MyCamera, MyCanvas + AppliMain) as the host builds them.</summary>
	public class FrameworkUiTests
	{
		private sealed class TestForm : form.MyFormBase
		{
			public int inits, updates, resumes, finishes, draws;
			public Action<TestForm> onUpdate;
			public Action<TestForm, Graphics> onDraw;
			public List<(int, int)> values = new List<(int, int)>();

			public TestForm() : base(100)
			{
			}

			public override bool init() { base.init(); inits++; return true; }
			public override bool update() { updates++; onUpdate?.Invoke(this); return true; }
			public override void draw(Graphics g) { draws++; onDraw?.Invoke(this, g); }
			public override bool resume() { base.resume(); resumes++; return true; }
			public override bool finish() { finishes++; return true; }
			public override void setTouchValue(int type, int value)
			{
				values.Add((type, value));
				base.setTouchValue(type, value);
			}
		}

		private static FormManager fm { get { return FormManager.getInstance(); } }

		/// <summary>Builds the app object once, then each test starts with no dialog, no input held
		/// and an empty stack.</summary>
		private static void Reset()
		{
			if (MyCanvas.getInstance() == null)
			{
				Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "t2ui_" + Guid.NewGuid().ToString("N"));
				GameObject camera = new GameObject("Main Camera");
				camera.AddComponent<Camera>();
				camera.AddComponent<MyCamera>();
				GameObject app = new GameObject("Appli");
				app.AddComponent<MyCanvas>();
				app.AddComponent<appli.main.AppliMain>();
			}
			// Dialog.show() waits for the answer off the canvas's thread: make this the canvas's thread.
			typeof(Dialog).GetMethod("setMainThread", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			Input.setMouseButton(0, false);
			Input.setTouches();
			foreach (KeyCode k in new[] { KeyCode.Return, KeyCode.Escape, KeyCode.F1 })
			{
				Input.setKey(k, false);
			}
			fm.setPause(false);
			Host.Frame();
			for (int i = 0; i < 10 && Buttons().Count > 0; i++)
			{
				Tap(Buttons()[0]);
			}
			fm.removeAllForms();
			MyCanvas.getInstance().reStartUpDataKey();
			MyCanvas.getInstance().clearKeyBuffer();
			Host.Frame();
		}

		private static TestForm Start()
		{
			Reset();
			TestForm f = new TestForm();
			fm.push(f);
			return f;
		}

		private static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Host.Frame();
			}
		}

		private static List<Rect> Buttons()
		{
			return GUI.records.Where(r => r.kind == "Button").Select(r => r.rect).ToList();
		}

		private static Rect Label(string text)
		{
			return GUI.records.Single(r => r.kind == "Label" && r.text == text).rect;
		}

		/// <summary>A GUI tap (dialog buttons) in the middle of the rect for one frame.</summary>
		private static void Tap(Rect r)
		{
			Host.setTap(r.x + r.width / 2, r.y + r.height / 2);
			Host.Frame();
		}

		/// <summary>A finger down for one frame at a GUI point, then up for one frame.</summary>
		private static void Touch(float x, float y)
		{
			Input.setMousePosition(x, Screen.height - y);
			Input.setMouseButton(0, true);
			Host.Frame();
			Input.setMouseButton(0, false);
			Host.Frame();
		}

		[Fact]
		public void FormStack_InitOncePerStay_UpdatePerFrame_ResumeAfterPop()
		{
			TestForm a = Start();
			Frames(3);
			Assert.Equal((1, 3), (a.inits, a.updates));

			TestForm b = new TestForm();
			fm.push(b);
			Frames(2);
			Assert.Equal((1, 2, 3), (b.inits, b.updates, a.updates));
			int aDraws = a.draws;
			Frames(1);
			Assert.Equal(aDraws, a.draws);	// only the top form is drawn

			fm.pop();
			Frames(1);
			Assert.Equal((1, 1, 1, 4), (b.finishes, a.inits, a.resumes, a.updates));

			// a form pushed again is initialised again; changeCurrentForm finishes the whole stack
			fm.push(b);
			Frames(1);
			Assert.Equal(2, b.inits);
			TestForm c = new TestForm();
			fm.changeCurrentForm(c);
			Assert.Equal((2, 1, 1), (b.finishes, a.finishes, fm.getFormsNum()));
			Assert.Equal(0, c.inits);	// its init runs at the next frame
			Frames(1);
			Assert.Equal((1, 1), (c.inits, c.updates));
			Assert.True(c.checkMainWindow());
		}

		[Fact]
		public void BackKey_AtRootOpensExitDialog_NoKeepsForms_YesRemovesAll()
		{
			TestForm root = Start();
			fm.push(new TestForm());
			Frames(1);
			Input.setKey(KeyCode.Escape, true);
			Frames(1);
			Assert.Empty(Buttons());	// not at the root: no dialog
			Input.setKey(KeyCode.Escape, false);
			fm.pop();
			Frames(1);

			Input.setKey(KeyCode.Escape, true);
			Frames(2);	// held: one dialog
			Assert.Equal(2, Buttons().Count);
			Tap(Buttons()[1]);	// No
			Frames(1);
			Assert.Empty(Buttons());	// still held: not asked again
			Assert.Equal(1, fm.getFormsNum());

			Input.setKey(KeyCode.Escape, false);
			Frames(1);
			Input.setKey(KeyCode.Escape, true);
			Frames(1);
			Input.setKey(KeyCode.Escape, false);
			Assert.Equal(2, Buttons().Count);
			int updates = root.updates;
			Tap(Buttons()[0]);	// Yes: answered after the frame's update
			Assert.Equal((0, 1), (fm.getFormsNum(), root.finishes));
			Frames(1);
			Assert.Equal(updates + 1, root.updates);	// no form runs any more
		}

		[Fact]
		public void KeyEdges_PressOnFirstFrame_RepeatAfterWait_PulseOnRelease()
		{
			MyCanvas gc = MyCanvas.getInstance();
			List<string> seen = new List<string>();
			TestForm f = Start();
			f.onUpdate = t => seen.Add((gc.getKeyD(MyCanvas.KEY_SELECT) ? "D" : "-") + (gc.getKeyA(MyCanvas.KEY_SELECT, false) ? "A" : "-")
				+ (gc.getKeyDtoA(MyCanvas.KEY_SELECT) ? "R" : "-") + (gc.checkKeyPulse(MyCanvas.KEY_SELECT) ? "P" : "-"));
			Frames(1);
			Input.setKey(KeyCode.Return, true);
			Frames(12);
			Input.setKey(KeyCode.Return, false);
			Frames(2);
			Assert.Equal("----", seen[0]);
			Assert.Equal("DAR-", seen[1]);
			Assert.All(seen.Skip(2).Take(9), s => Assert.Equal("-A--", s));	// held, repeat waits
			Assert.Equal(new[] { "-AR-", "-AR-", "---P", "----" }, seen.Skip(11));
		}

		[Fact]
		public void TouchArea_DrawnLastFrame_TapSetsValueOnForm()
		{
			MyCanvas gc = MyCanvas.getInstance();
			bool drawAreas = true;
			List<string> keys = new List<string>();
			TestForm f = Start();
			f.onDraw = (t, g) =>
			{
				g.drawString("item", 40, 60);
				if (drawAreas)
				{
					appli.surface.GameView.addTouch(g, 3, 40, 60, 60, 20, 0x20000 | 2,
						mySystem.surface.TouchOption.create().extendValues(0x10000 | appli.surface.GameView.KEYID_LEFT));
					gc.drawTextButton(g, "soft", 40, 120, 60, 20, 0, 0xffffff, 0, appli.surface.GameView.KEYID_SOFT1);
				}
			};
			f.onUpdate = t => keys.Add((gc.getKeyD(MyCanvas.KEY_SELECT) ? "S" : "") + (gc.getKeyD(MyCanvas.KEY_LEFT) ? "L" : "")
				+ (gc.getKeyD(MyCanvas.KEY_SOFT_1) ? "1" : ""));
			Frames(1);
			Rect item = Label("item");
			Rect soft = Label("soft");
			float u = bririlin.unity.ui.IApplication.getCurrentApp().getScaleRatio() / 100f;

			Touch(item.x + 65 * u, item.y + 5 * u);	// beside the area
			Assert.Empty(f.values);
			keys.Clear();
			Touch(item.x + 5 * u, item.y + 5 * u);
			Assert.Equal(new[] { (0x20000 | 2, 2), (0x10000 | 12, 12) }, f.values);	// value, then extend value
			Assert.Equal(new[] { "", "SL" }, keys);	// the item area selects; the fake key clicks LEFT

			f.values.Clear();
			keys.Clear();
			Touch(soft.x + 2, soft.y + 2);	// drawTextButton: a fake key
			Assert.Equal(new[] { (0x10000 | 17, 17) }, f.values);
			Assert.Equal(new[] { "", "1" }, keys);

			f.values.Clear();
			drawAreas = false;
			Frames(1);
			Touch(item.x + 5 * u, item.y + 5 * u);	// not drawn in the frame before: no area
			Assert.Empty(f.values);
		}

		[Fact]
		public void SliderAndScrollBar_DragSetsPositionOnFormWhileTouched()
		{
			TestForm f = Start();
			f.onDraw = (t, g) =>
			{
				g.drawString("s", 40, 60);
				appli.surface.GameView.addTouch(g, 19, 40, 60, 60, 20, 0x80000,
					mySystem.surface.TouchOption.drag(g.getOriginX() + 40, g.getOriginY(), 60, 0, 6, 0).extendValues(0x20000 | 1));
				appli.surface.GameView.addTouch(g, 12, 200, 60, 5, 100, 0x40000, mySystem.surface.TouchOption.create(new int[] { 20, 10, 0x20000 }));
			};
			Frames(1);
			Rect s = Label("s");
			float u = bririlin.unity.ui.IApplication.getCurrentApp().getScaleRatio() / 100f;
			void Drag(float x0, float y0, float x1, float y1)
			{
				Input.setMousePosition(s.x + x0 * u, Screen.height - s.y - y0 * u);
				Input.setMouseButton(0, true);
				Host.Frame();
				Input.setMousePosition(s.x + x1 * u, Screen.height - s.y - y1 * u);
				Host.Frame();
				Input.setMouseButton(0, false);
				Host.Frame();
			}

			Drag(5, 5, 35, 5);	// slider of 6 steps over 60: down at step 0, released at step 3
			Assert.Equal(new[] { (0x80000, 0), (0x20001, 1), (0x80000, 3), (0x20001, 1), (0x80000, 3), (0x20001, 1) }, f.values);
			f.values.Clear();
			Drag(162, 5, 162, 95);	// bar of 20 rows showing 10: top row 0, near the bottom 10
			Assert.Equal(new[] { 0, 10, 10 }, f.values.Where(v => v.Item1 == 0x40000).Select(v => v.Item2));
		}

		[Fact]
		public void TextLayout_WrapsWordsAndLines_AppliesColourAndCentre_TypesOut()
		{
			TextLayout typed = new TextLayout();
			typed.setSize(100, 40);
			typed.setSpeed(2000);
			typed.setText("xyzuvw");
			TestForm f = Start();
			f.onUpdate = t => typed.frame();
			f.onDraw = (t, g) =>
			{
				MyCanvas.getInstance().setDefFont(g);
				TextLayout.draw(g, "aaaa bbbb<br>cc<co=FF0000>dd</co>\n<po=c>ee", 20, 100, 30, 60, 0, 2, Graphics.ANCHOR_LEFT | Graphics.ANCHOR_TOP);
				typed.draw(g, 20, 200);
			};
			Frames(1);
			float u = bririlin.unity.ui.IApplication.getCurrentApp().getScaleRatio() / 100f;
			Rect a = Label("aaaa "), b = Label("bbbb"), c = Label("cc"), d = Label("dd"), e = Label("ee");
			Assert.Equal((a.x, a.y + 14 * u), (b.x, b.y));	// 5 characters of 6 fit in 30
			Assert.Equal((a.x, a.y + 28 * u), (c.x, c.y));
			Assert.Equal((a.x + 12 * u, c.y), (d.x, d.y));	// the coloured part follows on the line
			Assert.Equal((a.x + 9 * u, a.y + 42 * u), (e.x, e.y));	// centred in 30
			Assert.DoesNotContain(GUI.records, r => r.text != null && r.text.Contains("<"));

			Assert.Equal("xy", GUI.records.Single(r => r.kind == "Label" && r.text.StartsWith("x")).text);
			Assert.False(typed.isEnd());
			typed.flush();
			Frames(1);
			Assert.Equal("xyzuvw", GUI.records.Single(r => r.kind == "Label" && r.text.StartsWith("x")).text);
			Assert.True(typed.isEnd());
		}

		[Fact]
		public void Drawing_NullImageSkipped_PolygonPointsKept_ToastDrawn()
		{
			float[] xs = { 10, 30, 30, 10 }, ys = { 10, 10, 30, 30 };
			TestForm f = Start();
			f.onDraw = (t, g) =>
			{
				g.drawScaledImage(null, 0, 0, 10, 10, 0, 0, 10, 10);
				g.fillPolygon(xs, ys, 4);
				g.drawString("after", 40, 60);
			};
			Frames(2);
			// the rest of the frame is drawn, and replaying the polygon left the caller's points as they were
			Label("after");
			Assert.Equal(new float[] { 10, 30, 30, 10 }, xs);
			Assert.Equal(new float[] { 10, 10, 30, 30 }, ys);

			android.widget.Toast.makeText("saved").show();
			System.Threading.Thread.Sleep(60);	// a toast waits 50 ms before it draws
			Frames(1);
			Label("saved");
		}

		[Fact]
		public void Dialog_ResultMinusOneUntilTapped_NoRunsOnNo_TouchesBlockedMeanwhile()
		{
			int yes = 0, no = 0;
			TestForm f = Start();
			f.onDraw = (t, g) => { g.drawString("item", 40, 60); appli.surface.GameView.addTouch(g, 3, 40, 60, 60, 20, 0x20000 | 1); };
			Frames(1);
			Rect item = Label("item");
			Dialog d = new Dialog(Dialog.DIALOG_YESNO, "t", () => yes++, () => no++);
			d.setText("q<br>r");
			Assert.Equal(-1, d.show());
			Frames(1);
			Assert.Contains(GUI.records, r => r.kind == "Box" && r.text == "t\n\nq\nr");
			Rect yesButton = Buttons()[0], noButton = Buttons()[1];
			Host.setTap(yesButton.x - 5, yesButton.y - 5);	// beside the buttons
			Host.Frame();
			Touch(item.x + 10, item.y + 10);	// the game gets no touches under a dialog
			Assert.Equal(-1, d.getResult());
			Assert.Empty(f.values);

			Tap(noButton);
			Assert.Equal((Dialog.BUTTON_NO, 0, 1), (d.getResult(), yes, no));
			Frames(1);
			Assert.Empty(Buttons());

			Dialog info = new Dialog(Dialog.DIALOG_INFO, "i", () => yes++, () => no++);
			info.show();
			Frames(1);
			Assert.Single(Buttons());
			Tap(Buttons()[0]);
			Assert.Equal((Dialog.BUTTON_OK, 1, 1), (info.getResult(), yes, no));
		}
	}
}
