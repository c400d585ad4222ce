using System.Windows.Forms;

namespace IxbeNix
{    
}
