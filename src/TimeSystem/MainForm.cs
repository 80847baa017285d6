using System.Resources;
using System.Windows.Forms;

namespace TimeSystem
{
    /// <summary>
    /// The program's main form. RM reads the program's string table (MainForm.resx).
    /// </summary>
    public class MainForm : Form
    {
        public static ResourceManager RM = new ResourceManager(typeof(MainForm));
    }
}
