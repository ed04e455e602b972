/*
 * Keeps a process-wide registry of menu windows keyed by GameObject name, plus a history list
 * whose last entry is normally the current menu. OpenMenu closes the current menu through
 * DisableCurrent, moves the new one to the end of the history and opens it; GoBack drops the
 * current entry and reopens the one before it. Windows call the On* methods as their state
 * changes, which raise the four menu events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuManagerPMGUI
{
	Dictionary<string, MenuWindowPMGUI> menus;
	/// <summary>
	/// Navigation history, oldest first; a menu appears at most once because reopening moves it to
	/// the end.
	/// </summary>
	List<MenuWindowPMGUI> menuCycle;
	private static MenuManagerPMGUI instance;

	public MenuManagerPMGUI()
	{
		menus = new Dictionary<string, MenuWindowPMGUI>();
		menuCycle = new List<MenuWindowPMGUI>();
	}

	public static MenuManagerPMGUI Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MenuManagerPMGUI();
			}
			return instance;
		}
	}

	public MenuWindowPMGUI CurrentMenu { get; private set; }

	public bool IsAnimating
	{
		get
		{
			var result = false;
			// True when any registered menu with isLockingMenu set is mid-animation; animations of
			// non-locking menus don't count.
			foreach (var item in menus.Values)
			{
				result = result || (item.IsAnimating && item.isLockingMenu);
			}
			return result;
		}
	}

	public int WindowsInCycle
	{
		get
		{
			return menuCycle == null ? 0 : menuCycle.Count;
		}
	}

	public void RegisterElement(MenuWindowPMGUI menu)
	{
		// A later window with the same name replaces the earlier entry. Default windows open
		// instantly and become current; others move to their off-screen placement.
		menus[menu.name] = menu;

		if (menu.isDefault)
		{
			OpenMenu(menu, false, true);
		}
		else
		{
			menu.ResetPlacementDisabled();
		}
	}

	public void RemoveElement(MenuWindowPMGUI menu)
	{
		menus.Remove(menu.name);
	}

	public void OpenMenu(string name)
	{
		OpenMenu(name, true);
	}

	public void OpenMenu(string name, bool animate)
	{
		OpenMenu(name, animate, true);
	}

	public void OpenMenu(string name, bool animate, bool overrideCurrent)
	{
		MenuWindowPMGUI menu;
		if (menus.TryGetValue(name, out menu)
			&& menu != null)
		{
			OpenMenu(menu, animate, overrideCurrent);
		}
	}

	public void OpenMenu(MenuWindowPMGUI menu, bool animate, bool overrideCurrent)
	{
		// Menus already opening or open are ignored, so repeated calls neither restart the
		// animation nor reorder the history.
		if (menu != null
			&& menu.CurrentMenuState != MenuWindowPMGUI.MenuState.Opening
			&& menu.CurrentMenuState != MenuWindowPMGUI.MenuState.Open)
		{
			if (overrideCurrent)
			{
				DisableCurrent(animate);

				CurrentMenu = menu;

				// With history [A, B, C], reopening A gives [B, C, A].
				if (!menuCycle.Contains(menu))
				{
					menuCycle.Add(menu);
				}
				else
				{
					menuCycle.Remove(menu);
					menuCycle.Add(menu);
				}
			}

			if (animate)
			{
				menu.Open();
			}
			else
			{
				menu.OpenImmediate();
			}
		}
	}

	public void CloseMenu(string name)
	{
		CloseMenu(name, true);
	}

	public void CloseMenu(string name, bool animate)
	{
		MenuWindowPMGUI menu;
		if (menus.TryGetValue(name, out menu)
			&& menu != null)
		{
			CloseMenu(menu, animate);
		}
	}

	public void CloseMenu(MenuWindowPMGUI menu, bool animate)
	{
		// Closing the current menu counts as going back, so the previous menu in the history
		// reopens.
		if (CurrentMenu == menu)
		{
			GoBack(animate);
		}
		else
		{
			if (animate)
			{
				menu.Close();
			}
			else
			{
				menu.CloseImmediate();
			}
		}
	}

	private void DisableCurrent()
	{
		DisableCurrent(true);
	}

	private void DisableCurrent(bool animate)
	{
		if (CurrentMenu != null)
		{
			ReverseAnimationEdge(CurrentMenu.gameObjectAnimation);
			MenuWindowPMGUI current = CurrentMenu;
			// The closing menu's edge was flipped first; CurrentMenu is then cleared so CloseMenu
			// takes the plain close branch instead of calling GoBack.
			CurrentMenu = null;
			CloseMenu(current, animate);
		}
	}

	public MenuWindowPMGUI GetMenu(string name)
	{
		MenuWindowPMGUI result;
		menus.TryGetValue(name, out result);
		return result;
	}

	public void GoBack()
	{
		GoBack(true);
	}

	public void GoBack(bool animate)
	{
		// With [A, B, C] and C current, C is removed and closes, B opens and becomes current; with
		// one entry, that menu closes and nothing is current.
		if (menuCycle.Count > 1)
		{
			menuCycle.Remove(CurrentMenu);

			MenuWindowPMGUI previousMenu = menuCycle[menuCycle.Count - 1];
			if (animate)
			{
				CurrentMenu.Close();
				previousMenu.Open();
			}
			else
			{
				CurrentMenu.CloseImmediate();
				previousMenu.OpenImmediate();
			}

			CurrentMenu = previousMenu;

			ReverseAnimationEdge(previousMenu.gameObjectAnimation);
		}
		else if (CurrentMenu != null)
		{
			menuCycle.Remove(CurrentMenu);
			MenuWindowPMGUI current = CurrentMenu;
			CurrentMenu = null;
			CloseMenu(current, animate);
		}
	}

	public void ReverseAnimationEdge(GameObjectAnimationPMGUI gameObjectAnimation)
	{
		if (gameObjectAnimation != null)
		{
			var animationMove = gameObjectAnimation.GetDataOfType(AnimationDataPMGUI.AnimationType.Move);
			if (animationMove != null
				&& animationMove.positionFromType == AnimationDataPMGUI.PositionType.ScreenEdgeOutside)
			{
				// Only moves starting outside a screen edge change, for example Left becomes
				// Right; the edit stays on the animation data.
				animationMove.positionFromEdge = PlacementManagerPMGUI.Instance.GetOppositeEdge(animationMove.positionFromEdge);
			}
		}
	}

	/// <summary>
    /// Event that is fired when a menu is opened.
	/// </summary>
    public event Action<MenuWindowPMGUI> MenuOpen;

	/// <summary>
	/// MenuWindowPMGUI calls this on entering the Opening state.
	/// </summary>
	public void OnMenuOpen(MenuWindowPMGUI menu)
	{
		if (MenuOpen != null)
		{
			MenuOpen(menu);
		}
	}

	/// <summary>
    /// Event that is fired when a menu is closed.
	/// </summary>
    public event Action<MenuWindowPMGUI> MenuClose;

	public void OnMenuClose(MenuWindowPMGUI menu)
	{
		if (MenuClose != null)
		{
			MenuClose(menu);
		}
	}

	/// <summary>
    /// Event that is fired when an animation for opening a menu is finished.
	/// </summary>
    public event Action<MenuWindowPMGUI> MenuOpened;

	public void OnMenuOpened(MenuWindowPMGUI menu)
	{
		if (MenuOpened != null)
		{
			MenuOpened(menu);
		}
	}

	/// <summary>
    /// Event that is fired when an animation for closing a menu is finished.
	/// </summary>
    public event Action<MenuWindowPMGUI> MenuClosed;

	public void OnMenuClosed(MenuWindowPMGUI menu)
	{
		if (MenuClosed != null)
		{
			MenuClosed(menu);
		}
	}
}
