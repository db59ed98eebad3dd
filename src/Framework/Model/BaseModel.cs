/*
 * Defines the abstract base for models that report an unsaved-changes flag, a view node and an
 * edit control; XmlIgnore keeps these members out of XmlSerializer output.
 */
using System.Xml.Schema;
using System.Windows.Forms;
using System.Xml.Serialization;
using drabevan.Framework.View;

namespace drabevan.Framework.Model
{
    public delegate void SourceUpdateHandler(string filename);

    public abstract class BaseModel
    {
        [XmlIgnore]
        public abstract bool Modified
        {
            get;
            set;
        }

        [XmlIgnore]
        public abstract BaseNode Node
        {
            get;
        }

        public abstract drabevan.Framework.Control.BaseEditControl GetEditControl();
    }

    public abstract class AbstractModelImpl : BaseModel
    {
        [XmlIgnore]
        public override bool Modified
        {
            get
            {
                return modified_;
            }
            set
            {
                modified_ = value;
            }
        }

        /// <summary>
        /// Starts false; AbstractModelImpl changes it only through the Modified setter.
        /// </summary>
        private bool modified_ = false;
    }
}
