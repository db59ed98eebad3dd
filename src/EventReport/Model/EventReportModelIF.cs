/*
 * Declares how a parent model creates a child model and removes one, returning a bool.
 */
using System.Xml.Schema;
using drabevan.EventReport.View;
using drabevan.Framework.Model;
using drabevan.Framework.View;

namespace drabevan.EventReport.Model
{
  public interface EventReportModelIF
  {
    BaseModel CreateChildModel();
    bool RemoveChildModel(BaseModel model);
  }
}
