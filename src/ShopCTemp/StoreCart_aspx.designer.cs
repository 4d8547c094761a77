public partial class StoreCart
{
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Repeater product;
    protected System.Web.UI.WebControls.Label Allnum;
    protected System.Web.UI.WebControls.Label allscore;
    protected System.Web.UI.WebControls.Label Toppage;
    protected System.Web.UI.WebControls.Label Nextpage;
    protected System.Web.UI.WebControls.Label Downpage;
    protected System.Web.UI.WebControls.Label Endpage;
    protected System.Web.UI.WebControls.Label Nowpage;
    protected System.Web.UI.WebControls.Label PageSize;
    protected System.Web.UI.WebControls.Label pagess;
    protected System.Web.UI.WebControls.DropDownList DropDownList1;
    protected System.Web.UI.WebControls.Button Button1;
}
