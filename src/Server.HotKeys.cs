/*
 * Binds a fixed table of keyboard shortcuts to this window and releases them again. HotKeyRegister
 * claims ids 100 to 167, each tied to one key and modifier pair. HotUnKeyRegister releases the
 * same ids for the same handle, and Server_Leave calls it when the window is left. Any code that
 * reacts to a press by its id depends on the id-to-key table written here.
 */
using System;
using System.Windows.Forms;

namespace server {
    public partial class Server : System.Windows.Forms.Form {
        /// <summary>
        /// Claims every shortcut of this window under its own id, so the ids here and the ids in
        /// HotUnKeyRegister must be the same set. An id added here but left out there keeps its key
        /// claimed system-wide after the window is left. Any id reused here silently replaces the
        /// earlier key bound to that id.
        /// </summary>
        void HotKeyRegister()
        {
            // Ids start at 100 and run without gaps to 167, which lets the release list be a plain
            // run of the same numbers.
            HotKey.RegisterHotKey(this.Handle, 100, HotKey.KeyModifiers.None, Keys.M);	// M
            // Shift+M gets its own id apart from plain M, because each key and modifier pair is a
            // separate registration. The same goes for every Shift or Ctrl variant below.
            HotKey.RegisterHotKey(this.Handle, 101, HotKey.KeyModifiers.Shift, Keys.M);	// M（シフトも押してる）
            // Ids 102 to 105 are plain A, D, W and S, and their Shift forms follow as 106 to 109
            // in the same order.
            HotKey.RegisterHotKey(this.Handle, 102, HotKey.KeyModifiers.None, Keys.A);	// A
            HotKey.RegisterHotKey(this.Handle, 103, HotKey.KeyModifiers.None, Keys.D);	// D
            HotKey.RegisterHotKey(this.Handle, 104, HotKey.KeyModifiers.None, Keys.W);	// W
            HotKey.RegisterHotKey(this.Handle, 105, HotKey.KeyModifiers.None, Keys.S);	// S
            HotKey.RegisterHotKey(this.Handle, 106, HotKey.KeyModifiers.Shift, Keys.A);	// ShiftA
            HotKey.RegisterHotKey(this.Handle, 107, HotKey.KeyModifiers.Shift, Keys.D);	// ShiftD
            HotKey.RegisterHotKey(this.Handle, 108, HotKey.KeyModifiers.Shift, Keys.W);	// ShiftW
            HotKey.RegisterHotKey(this.Handle, 109, HotKey.KeyModifiers.Shift, Keys.S);	// ShiftS
            // Ids 110 to 113 are the four arrow keys with no modifier. The Shift forms are 156 to
            // 159 and the Ctrl forms 160 to 163, all in the order Left, Right, Up, Down.
            HotKey.RegisterHotKey(this.Handle, 110, HotKey.KeyModifiers.None, Keys.Left);	// ←
            HotKey.RegisterHotKey(this.Handle, 111, HotKey.KeyModifiers.None, Keys.Right);	// →
            HotKey.RegisterHotKey(this.Handle, 112, HotKey.KeyModifiers.None, Keys.Up);	// ↑
            HotKey.RegisterHotKey(this.Handle, 113, HotKey.KeyModifiers.None, Keys.Down);	// ↓
            HotKey.RegisterHotKey(this.Handle, 114, HotKey.KeyModifiers.None, Keys.I);
            HotKey.RegisterHotKey(this.Handle, 115, HotKey.KeyModifiers.None, Keys.J);
            HotKey.RegisterHotKey(this.Handle, 116, HotKey.KeyModifiers.None, Keys.O);
            HotKey.RegisterHotKey(this.Handle, 117, HotKey.KeyModifiers.None, Keys.K);
            HotKey.RegisterHotKey(this.Handle, 118, HotKey.KeyModifiers.None, Keys.C);
            HotKey.RegisterHotKey(this.Handle, 119, HotKey.KeyModifiers.Shift, Keys.B);
            HotKey.RegisterHotKey(this.Handle, 120, HotKey.KeyModifiers.Shift, Keys.Z);
            HotKey.RegisterHotKey(this.Handle, 121, HotKey.KeyModifiers.None, Keys.E);
            HotKey.RegisterHotKey(this.Handle, 122, HotKey.KeyModifiers.None, Keys.R);
            HotKey.RegisterHotKey(this.Handle, 123, HotKey.KeyModifiers.Shift, Keys.J);
            HotKey.RegisterHotKey(this.Handle, 124, HotKey.KeyModifiers.Shift, Keys.L);
            HotKey.RegisterHotKey(this.Handle, 125, HotKey.KeyModifiers.Shift, Keys.I);
            HotKey.RegisterHotKey(this.Handle, 126, HotKey.KeyModifiers.Shift, Keys.K);
            // Ids 127 to 134 are the top-row digits 1 to 8 (Keys.D1 to Keys.D8, not the numeric
            // keypad), and 135 to 142 are the same keys with Shift, in the same order. Digits 9
            // and 0 come later as 153 and 154 and have no Shift forms.
            HotKey.RegisterHotKey(this.Handle, 127, HotKey.KeyModifiers.None, Keys.D1);
            HotKey.RegisterHotKey(this.Handle, 128, HotKey.KeyModifiers.None, Keys.D2);
            HotKey.RegisterHotKey(this.Handle, 129, HotKey.KeyModifiers.None, Keys.D3);
            HotKey.RegisterHotKey(this.Handle, 130, HotKey.KeyModifiers.None, Keys.D4);
            HotKey.RegisterHotKey(this.Handle, 131, HotKey.KeyModifiers.None, Keys.D5);
            HotKey.RegisterHotKey(this.Handle, 132, HotKey.KeyModifiers.None, Keys.D6);
            HotKey.RegisterHotKey(this.Handle, 133, HotKey.KeyModifiers.None, Keys.D7);
            HotKey.RegisterHotKey(this.Handle, 134, HotKey.KeyModifiers.None, Keys.D8);
            HotKey.RegisterHotKey(this.Handle, 135, HotKey.KeyModifiers.Shift, Keys.D1);
            HotKey.RegisterHotKey(this.Handle, 136, HotKey.KeyModifiers.Shift, Keys.D2);
            HotKey.RegisterHotKey(this.Handle, 137, HotKey.KeyModifiers.Shift, Keys.D3);
            HotKey.RegisterHotKey(this.Handle, 138, HotKey.KeyModifiers.Shift, Keys.D4);
            HotKey.RegisterHotKey(this.Handle, 139, HotKey.KeyModifiers.Shift, Keys.D5);
            HotKey.RegisterHotKey(this.Handle, 140, HotKey.KeyModifiers.Shift, Keys.D6);
            HotKey.RegisterHotKey(this.Handle, 141, HotKey.KeyModifiers.Shift, Keys.D7);
            HotKey.RegisterHotKey(this.Handle, 142, HotKey.KeyModifiers.Shift, Keys.D8);
            // LWin and Apps are claimed with no modifier, so pressing either one alone fires its
            // id. Only the left Windows key is named.
            HotKey.RegisterHotKey(this.Handle, 143, HotKey.KeyModifiers.None, Keys.LWin);
            HotKey.RegisterHotKey(this.Handle, 144, HotKey.KeyModifiers.None, Keys.Apps);
            HotKey.RegisterHotKey(this.Handle, 145, HotKey.KeyModifiers.None, Keys.Insert);
            // Id 146 uses a raw key code cast to Keys rather than a named member. HotUnKeyRegister
            // releases it by id alone, so only the id has to match there.
            HotKey.RegisterHotKey(this.Handle, 146, HotKey.KeyModifiers.None, (Keys)61);
            HotKey.RegisterHotKey(this.Handle, 147, HotKey.KeyModifiers.None, Keys.Delete);
            // F, T, G and P take 148, 149, 150 and 152, with Shift+G at 151 between them.
            HotKey.RegisterHotKey(this.Handle, 148, HotKey.KeyModifiers.None, Keys.F);
            HotKey.RegisterHotKey(this.Handle, 149, HotKey.KeyModifiers.None, Keys.T);
            HotKey.RegisterHotKey(this.Handle, 150, HotKey.KeyModifiers.None, Keys.G);
            HotKey.RegisterHotKey(this.Handle, 151, HotKey.KeyModifiers.Shift, Keys.G);
            HotKey.RegisterHotKey(this.Handle, 152, HotKey.KeyModifiers.None, Keys.P);
            HotKey.RegisterHotKey(this.Handle, 153, HotKey.KeyModifiers.None, Keys.D9);
            HotKey.RegisterHotKey(this.Handle, 154, HotKey.KeyModifiers.None, Keys.D0);
            HotKey.RegisterHotKey(this.Handle, 155, HotKey.KeyModifiers.Shift, Keys.Insert);
            HotKey.RegisterHotKey(this.Handle, 156, HotKey.KeyModifiers.Shift, Keys.Left);
            HotKey.RegisterHotKey(this.Handle, 157, HotKey.KeyModifiers.Shift, Keys.Right);
            HotKey.RegisterHotKey(this.Handle, 158, HotKey.KeyModifiers.Shift, Keys.Up);
            HotKey.RegisterHotKey(this.Handle, 159, HotKey.KeyModifiers.Shift, Keys.Down);

            // The arrow keys are the only ones claimed with Ctrl alone; every other use of Ctrl
            // below is combined with Shift.
            HotKey.RegisterHotKey(this.Handle, 160, HotKey.KeyModifiers.Ctrl, Keys.Left); // Ctrl←
            HotKey.RegisterHotKey(this.Handle, 161, HotKey.KeyModifiers.Ctrl, Keys.Right);	// Ctrl→
            HotKey.RegisterHotKey(this.Handle, 162, HotKey.KeyModifiers.Ctrl, Keys.Up);	// Ctrl↑
            HotKey.RegisterHotKey(this.Handle, 163, HotKey.KeyModifiers.Ctrl, Keys.Down);	// Ctrl↓
            // Ctrl and Shift are combined as flags here, so only Ctrl+Shift+C fires this id. Plain
            // C and Shift+B or Shift+Z stay on their own ids.
            HotKey.RegisterHotKey(this.Handle, 164, HotKey.KeyModifiers.Ctrl | HotKey.KeyModifiers.Shift, Keys.C);
            HotKey.RegisterHotKey(this.Handle, 165, HotKey.KeyModifiers.Ctrl | HotKey.KeyModifiers.Shift, Keys.B);
            HotKey.RegisterHotKey(this.Handle, 166, HotKey.KeyModifiers.Ctrl | HotKey.KeyModifiers.Shift, Keys.Z);
            // Space takes 167, the highest id, so the next free id is 168.
            HotKey.RegisterHotKey(this.Handle, 167, HotKey.KeyModifiers.None, Keys.Space);
        }

        /// <summary>
        /// Releases every id claimed in HotKeyRegister. The window handle must be the same one
        /// used at registration, because ids are scoped to it.
        /// </summary>
        void HotUnKeyRegister()
        {
            // Ids are released in the order they were claimed, one call per id from 100 to 167
            // with none skipped. Only the id is needed here, not the key or modifier.
            HotKey.UnregisterHotKey(this.Handle, 100);
            HotKey.UnregisterHotKey(this.Handle, 101);
            HotKey.UnregisterHotKey(this.Handle, 102);
            HotKey.UnregisterHotKey(this.Handle, 103);
            HotKey.UnregisterHotKey(this.Handle, 104);
            HotKey.UnregisterHotKey(this.Handle, 105);
            HotKey.UnregisterHotKey(this.Handle, 106);
            HotKey.UnregisterHotKey(this.Handle, 107);
            HotKey.UnregisterHotKey(this.Handle, 108);
            HotKey.UnregisterHotKey(this.Handle, 109);
            HotKey.UnregisterHotKey(this.Handle, 110);
            HotKey.UnregisterHotKey(this.Handle, 111);
            HotKey.UnregisterHotKey(this.Handle, 112);
            HotKey.UnregisterHotKey(this.Handle, 113);
            HotKey.UnregisterHotKey(this.Handle, 114);
            HotKey.UnregisterHotKey(this.Handle, 115);
            HotKey.UnregisterHotKey(this.Handle, 116);
            HotKey.UnregisterHotKey(this.Handle, 117);
            HotKey.UnregisterHotKey(this.Handle, 118);
            HotKey.UnregisterHotKey(this.Handle, 119);
            HotKey.UnregisterHotKey(this.Handle, 120);
            HotKey.UnregisterHotKey(this.Handle, 121);
            HotKey.UnregisterHotKey(this.Handle, 122);
            HotKey.UnregisterHotKey(this.Handle, 123);
            HotKey.UnregisterHotKey(this.Handle, 124);
            HotKey.UnregisterHotKey(this.Handle, 125);
            HotKey.UnregisterHotKey(this.Handle, 126);
            HotKey.UnregisterHotKey(this.Handle, 127);
            HotKey.UnregisterHotKey(this.Handle, 128);
            HotKey.UnregisterHotKey(this.Handle, 129);
            HotKey.UnregisterHotKey(this.Handle, 130);
            HotKey.UnregisterHotKey(this.Handle, 131);
            HotKey.UnregisterHotKey(this.Handle, 132);
            HotKey.UnregisterHotKey(this.Handle, 133);
            HotKey.UnregisterHotKey(this.Handle, 134);
            HotKey.UnregisterHotKey(this.Handle, 135);
            HotKey.UnregisterHotKey(this.Handle, 136);
            HotKey.UnregisterHotKey(this.Handle, 137);
            HotKey.UnregisterHotKey(this.Handle, 138);
            HotKey.UnregisterHotKey(this.Handle, 139);
            HotKey.UnregisterHotKey(this.Handle, 140);
            HotKey.UnregisterHotKey(this.Handle, 141);
            HotKey.UnregisterHotKey(this.Handle, 142);
            HotKey.UnregisterHotKey(this.Handle, 143);
            HotKey.UnregisterHotKey(this.Handle, 144);
            HotKey.UnregisterHotKey(this.Handle, 145);
            HotKey.UnregisterHotKey(this.Handle, 146);
            HotKey.UnregisterHotKey(this.Handle, 147);
            HotKey.UnregisterHotKey(this.Handle, 148);
            HotKey.UnregisterHotKey(this.Handle, 149);
            HotKey.UnregisterHotKey(this.Handle, 150);
            HotKey.UnregisterHotKey(this.Handle, 151);
            HotKey.UnregisterHotKey(this.Handle, 152);
            HotKey.UnregisterHotKey(this.Handle, 153);
            HotKey.UnregisterHotKey(this.Handle, 154);
            HotKey.UnregisterHotKey(this.Handle, 155);
            HotKey.UnregisterHotKey(this.Handle, 156);
            HotKey.UnregisterHotKey(this.Handle, 157);
            HotKey.UnregisterHotKey(this.Handle, 158);
            HotKey.UnregisterHotKey(this.Handle, 159);
            HotKey.UnregisterHotKey(this.Handle, 160);
            HotKey.UnregisterHotKey(this.Handle, 161);
            HotKey.UnregisterHotKey(this.Handle, 162);
            HotKey.UnregisterHotKey(this.Handle, 163);
            HotKey.UnregisterHotKey(this.Handle, 164);
            HotKey.UnregisterHotKey(this.Handle, 165);
            HotKey.UnregisterHotKey(this.Handle, 166);
            HotKey.UnregisterHotKey(this.Handle, 167);
        }

        /// <summary>
        /// Leaving the window drops all shortcuts, so these keys reach other applications again
        /// until they are registered once more.
        /// </summary>
        private void Server_Leave(object sender, EventArgs e)
        {
            HotUnKeyRegister();
        }
    }
}
