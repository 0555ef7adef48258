/* Stand-in for Windows' user32.dll, which Linux lacks: the two hotkey calls the console makes
   (HotKey.RegisterHotKey/UnregisterHotKey in src/Server.2.2.cs). Mono loads it as libuser32.so
   for "user32.dll". There is no system-wide hotkey table here, so both only report success;
   WM_HOTKEY never arrives under Mono. */
int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk) { return 1; }
int UnregisterHotKey(void *hWnd, int id) { return 1; }
