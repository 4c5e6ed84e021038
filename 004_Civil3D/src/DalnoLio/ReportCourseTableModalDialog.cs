using System.Windows.Forms;


namespace DalnoLio.Civil3D
{    
    partial class ReportCourseTableModalDialog : System.Windows.Forms.Form
    {        
    }    
}
