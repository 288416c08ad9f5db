using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace velnelio {
    /// <summary>
    /// The application class of the velnelio site (Global.asax).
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
