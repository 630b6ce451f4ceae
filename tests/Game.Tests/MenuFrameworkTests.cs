using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Screens are built as the host builds them: an active object named with the screen's key, so the
// screen registers itself with Menu, and its animatorObject a hidden child (with a tween or an
// Animation where the screen plays one).
public class MenuFrameworkTests
{
	static Menu NewMenu()
	{
		return new GameObject("Menu").AddComponent<Menu>();
	}

	static FieldInfo PanelField(Type t)
	{
		for (; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField("animatorObject", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		return null;
	}

	static GameObject Panel(Component screen)
	{
		return (GameObject)PanelField(screen.GetType()).GetValue(screen);
	}

	static T NewScreen<T>(string key, float tweenSeconds = -1f) where T : MonoBehaviour
	{
		T screen = new GameObject(key).AddComponent<T>();
		GameObject panel = Panel(screen);
		if (panel == null)
		{
			panel = new GameObject("animatorObject");
			panel.transform.parent = screen.transform;
			PanelField(typeof(T)).SetValue(screen, panel);
		}
		panel.SetActive(false);
		if (tweenSeconds >= 0f)
		{
			TweenScale tween = panel.AddComponent<TweenScale>();
			tween.duration = tweenSeconds;
			tween.enabled = false;
		}
		return screen;
	}

	[Fact]
	public void A_screen_opens_and_closes_through_its_key_and_calls_back_when_its_tween_ends()
	{
		Engine.Reset();
		Menu menu = NewMenu();
		TournamentEntryPopup entry = NewScreen<TournamentEntryPopup>("TournamentEntry", 1f);
		int calls = 0;

		menu.TransitionKeys("TournamentEntry", TransitionState.In, () => calls++);
		Assert.True(Panel(entry).activeSelf);
		Engine.Run(0.5f);
		Assert.Equal(0, calls);
		Engine.Run(1f);
		Assert.Equal(1, calls);

		menu.TransitionKeys("TournamentEntry", TransitionState.Out, () => calls++);
		Engine.Run(0.5f);
		Assert.Equal(1, calls);
		Assert.True(Panel(entry).activeSelf);
		Engine.Run(1f);
		Assert.Equal(2, calls);
		Assert.False(Panel(entry).activeSelf);
	}

	public class Rules
	{
		[Fact]
		public void Only_the_last_key_gets_the_callback_and_unregistered_keys_are_skipped()
		{
			Engine.Reset();
			Menu menu = NewMenu();
			IxraLiaTweenPopup first = NewScreen<IxraLiaTweenPopup>("HomePage", 0.2f);
			IxraLiaTweenPopup last = NewScreen<IxraLiaTweenPopup>("TopHUDpopup", 0.5f);
			int calls = 0;

			menu.TransitionKeys("HomePage,NoSuchScreen,,TopHUDpopup", TransitionState.In, () => calls++);
			Engine.Run(1f);

			Assert.True(Panel(first).activeSelf);
			Assert.True(Panel(last).activeSelf);
			Assert.Equal(1, calls);

			// A last key that is not registered: nothing opens and the callback never runs.
			menu.TransitionKeys("NoSuchScreen", TransitionState.In, () => calls++);
			Engine.Run(1f);
			Assert.Equal(1, calls);
		}

		[Fact]
		public void A_destroyed_screen_leaves_Menu()
		{
			Engine.Reset();
			Menu menu = NewMenu();
			IxraLiaTweenPopup screen = NewScreen<IxraLiaTweenPopup>("HomePage");

			UnityEngine.Object.Destroy(screen.gameObject);
			Engine.Frame();
			// Registering the key again would throw if the old screen were still in Menu.
			IxraLiaTweenPopup again = NewScreen<IxraLiaTweenPopup>("HomePage");
			menu.TransitionKeys("HomePage", TransitionState.In);
			Assert.True(Panel(again).activeSelf);
		}
	}
}
