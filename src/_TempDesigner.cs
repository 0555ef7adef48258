// TEMPORARY compile stubs owned by the designer developer (issue 3); each is deleted when the real member lands.
namespace server {
    public partial class Server {
        void InitializeComponent() { }
        int LeaveMergeAndSceneHandle(int n) { return 0; }
        void button_boardfile_up_Click(object sender, System.EventArgs e) { }
    }
}
