/*
 * Starts the Windows Forms application as a single instance. A named mutex guards startup, and a
 * resolver supplies referenced assemblies from resources embedded in this executable. The Server
 * form then runs until it is closed. HotKey declares the user32 hot-key imports and the modifier
 * flags they take.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;

namespace server
{
    /// <summary>
    /// P/Invoke wrapper for the hot-key calls. Because SetLastError is true, a caller can read the
    /// Win32 error with Marshal.GetLastWin32Error after a false return.
    /// </summary>
    class HotKey
    {
        //如果函数执行成功，返回值不为0。
        //如果函数执行失败，返回值为0。要得到扩展错误信息，调用GetLastError。
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(
            IntPtr hWnd,                //要定义热键的窗口的句柄
            int id,                     //定义热键ID（不能与其它ID重复）          
            KeyModifiers fsModifiers,   //标识热键是否在按Alt、Ctrl、Shift、Windows等键时才会生效
            Keys vk                     //定义热键的内容
            );

        /// <summary>
        /// Removes a hot key; the window handle and id must be the same ones passed to
        /// RegisterHotKey.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(
            IntPtr hWnd,                //要取消热键的窗口的句柄
            int id                      //要取消热键的ID
            );

        //定义了辅助键的名称（将数字转变为字符以便于记忆，也可去除此枚举而直接使用数值）
        [Flags()]
        public enum KeyModifiers
        {
            /// <summary>
            /// These are bit flags combined with |, so Ctrl | Shift gives 6. The values match the
            /// Win32 MOD_ constants.
            /// </summary>
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8
        }
    }

    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            // The mutex is named by ProductName. createdNew is true only when this process created it
            // and so owns it.
            var singleObject = new System.Threading.Mutex(true, Application.ProductName, out createdNew);
            if (createdNew)
            {
                // The handler is attached before the form is created, so an assembly the runtime
                // cannot locate is looked up as an embedded resource. A request whose simple name
                // is Foo becomes "server.userlib.Foo.dll". Returning null for a missing resource
                // lets the load fail as it normally would.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler((object sender, ResolveEventArgs args) =>
                {
                    string dllName = "server.userlib." + (new AssemblyName(args.Name)).Name + ".dll";
                    using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(dllName))
                    {
                    if (stream == null)
                    {
                        return null;
                    }

                    byte[] data = new byte[stream.Length];

                    stream.Read(data, 0, data.Length);

                    return System.Reflection.Assembly.Load(data);
                    }
                });

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Server());

                // The mutex is released only after Application.Run returns, which is once the
                // Server form has closed.
                singleObject.ReleaseMutex();
            }
            else
            {
                MessageBox.Show(null, "有一个和本程序相同的应用程序已经在运行，请不要同时运行多个本程序。\n\n这个程序即将退出。",
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
        }
    }
}
