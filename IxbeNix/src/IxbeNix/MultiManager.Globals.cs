/*
 * Process-wide static state shared through the MultiManager form class.
 */
using System.Windows.Forms;

namespace IxbeNix;

public partial class MultiManager : Form
{
    public static NL4StructClass[] gUngroup_IxveliaDB = new NL4StructClass[1024];

    public static string gMultiUserName = "";
}
