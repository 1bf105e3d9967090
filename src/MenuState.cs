// the main menu's screens

public enum MenuState {
	mainmenu,
	shop,
	settings,
	credits,
	quit,
	levels,
	loading
}
