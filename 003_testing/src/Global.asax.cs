using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace testing {
    /// <summary>
    /// Summary description for Global.
    /// </summary>
    public class Global : BaseClasses.Global
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only creates the designer's component container. All other behavior is inherited from
        /// BaseClasses.Global.
        /// </summary>
        public Global()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
