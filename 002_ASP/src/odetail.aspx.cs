/*
 * Displays one cpo order with its buyer, contact fields, shipping record and cpos line items, and
 * lets an administrator adjust the amount or mark the order as paid by hand. The three-character
 * state code decides the label text, which timestamps are shown, and which action buttons are
 * active. The buttons are built as HTML strings in btn_ok3 and btn_ok4 and call fhMessageBox with
 * the order id. Both click handlers depend on lab_id.Text, which keeps the order id across
 * postbacks.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class admin_shop_odetail : System.Web.UI.Page
{
    protected Label ono;
    protected Label lab_id;
    protected Label buyer;
    protected Label name;
    protected Label address1;
    protected Label code;
    protected Label tel;
    protected Label phone;
    protected Label payment;
    protected Label bz;
    protected Label time1;
    protected Label time2;
    protected Label time3;
    protected Label time4;
    protected Label state;
    protected Button Button1;
    protected DataGrid RichData1;
    protected Label ship;
    protected TextBox moneys;
    protected Button btn_tz;
    protected HtmlForm form1;
    /// <summary>
    /// These public strings are built only on the first request. btn_ok3 and btn_ok4 hold complete
    /// input-button HTML, and fh_list holds the shipping summary text.
    /// </summary>
    public string btn_ok3,fh_list,btn_ok4;
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            if (Request.QueryString.Count > 0 && STR.ContactKey (Request.QueryString.AllKeys,"Id"))
            {
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select * from cpo where Id=" + lab_id.Text).Rows)
                {
                    ono.Text = dr["ono"].ToString();
                    name.Text = STR.GetText(dr["oname"].ToString());
                    tel.Text = STR.GetText(dr["otel"].ToString());
                    phone.Text = STR.GetText(dr["ophone"].ToString());
                    code.Text = STR.GetText(dr["ocode"].ToString());
                    payment.Text = dr["Payment"].ToString();
                    bz.Text = STR.GetText(dr["bz"].ToString());
                    time1.Text = "下单时间：" + dr["time1"].ToString();
                    address1.Text = STR.GetText(dr["oaddress"].ToString());
                    state.Text = dr["state"].ToString();
                    moneys.Text = STR.JG(dr["moneys"].ToString(), 2);
                    buyer.Text = dr["uid"].ToString();
                    ship.Text = dr["ship"].ToString();
                    // The fh_ shipping fields are shown for every state except "000" and "100".
                    // Those two get a fixed not-yet-shipped text.
                    if (dr["state"].ToString() != "000" && dr["state"].ToString() != "100")
                    {
                        fh_list = "发货时间：" + dr["fh_sj"].ToString() + " ";
                        fh_list += "物流名称：" + dr["fh_name"].ToString() + " ";
                        fh_list += "物流单号：" + dr["fh_no"].ToString() + " ";
                        fh_list += "处理客服：" + dr["fh_kf"].ToString();
                    }
                    else
                    {
                        fh_list = "尚未发货";
                    }
                    // Only a three-character code is translated. Any unlisted code stays as
                    // stored, btn_ok3 and btn_ok4 remain null, and Button1 keeps its enabled state
                    // from the markup.
                    if (state.Text.Length == 3)
                    {
                        switch (state.Text)
                        {
                            case "000":
                                // Button1 (manual payment) is enabled only for "000". Every other
                                // listed state disables it.
                                state.Text = "买家未付款"; btn_ok3 = "<input type=\"button\" value=\"进行发货\" disabled />"; this.Button1.Enabled = true;
                                btn_ok4 = "<input type=\"button\" value=\"收货确认\" disabled />";
                                break;
                            case "100":
                                state.Text = "买家已付款，商家未发货";
                                time2.Text = "付款时间：" + dr["time2"].ToString();
                                // fhMessageBox receives '1' for the shipping action and '2' for
                                // the confirm or re-rate action, each time together with the order
                                // id.
                                btn_ok3 = "<input type=\"button\" value=\"进行发货\" onclick=\"fhMessageBox('1','" + lab_id.Text + "');\" />";
                                Button1.Enabled = false;
                                btn_ok4 = "<input type=\"button\" value=\"收货确认\" disabled />";
                                break;
                            case "110":
                                state.Text = "买家已付款，商家已发货，等待买家确认";
                                time2.Text = "付款时间：" + dr["time2"].ToString();
                                time3.Text = "发货时间：" + dr["time3"].ToString();
                                btn_ok3 = "<input type=\"button\" value=\"进行发货\" disabled />";
                                Button1.Enabled = false;
                                btn_ok4 = "<input type=\"button\" value=\"确认收货并评价\" onclick=\"fhMessageBox('2','" + lab_id.Text + "');\" />";
                                break;
                            case "111":
                                state.Text = "买家已付款，商家已发货，交易完成";
                                time2.Text = "付款时间：" + dr["time2"].ToString();
                                time3.Text = "发货时间：" + dr["time3"].ToString();
                                time4.Text = "收货时间：" + dr["time4"].ToString();
                                btn_ok3 = "<input type=\"button\" value=\"进行发货\" disabled />";
                                Button1.Enabled = false;
                                btn_ok4 = "<input type=\"button\" value=\"更改评价\" onclick=\"fhMessageBox('2','" + lab_id.Text + "');\" />";
                                break;
                        }
                    }
                    // The invoice marker is appended after translation, so it follows the readable
                    // state text.
                    if (dr["invoice"].ToString() == "1") { state.Text = state.Text + "【需要发票】"; }
                }
                // uid "0" is shown as a guest purchase. Any other value is replaced by the
                // matching username from u.
                if (buyer.Text != "0")
                {
                    buyer.Text = DB.Readzid("select username from u where id=" + buyer.Text, "username");
                }
                else
                {
                    buyer.Text = "游客购买";
                }
                // Each line's total is computed in SQL as psl*pjg and returned under the alias
                // moneys.
                RichData1.DataSource = DB.Query("select OId,pid,pname,psl,pjg,(psl*pjg) as moneys,pa,pb,pc,pvalue,pbz from cpos where OId=" + lab_id.Text).Tables[0].DefaultView;
                
                RichData1.DataBind();
                // The browser shows a confirmation dialog before Button1 posts, and the postback
                // is cancelled if the user declines.
                Button1.Attributes.Add("onclick", "return confirm('您确定要对该订单付款吗?注意:要确认钱是否汇到账号上!')");
            }
        }
    }
    /// <summary>
    /// Saves the converted amount from the moneys box, then reloads this page for the same id
    /// through PowerCheck.Msg.
    /// </summary>
    protected void btn_tz_Click(object sender, EventArgs e)
    {
        DB.ExecuteSql("update cpo set moneys=" + STR.StrToFloat(moneys.Text) + " where id=" + lab_id.Text);
        PowerCheck.Msg("金额调整完毕!", "管理产品", "odetail.aspx?Id=" + lab_id.Text, Page);
    }
    /// <summary>
    /// Records a manual payment by setting Payment, moving state to "100" and stamping Time2, then
    /// redirects to the order list.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        DB.ExecuteSql("update cpo set Payment='手工支付',state='100',Time2=getdate() where Id=" + lab_id.Text);
        Response.Redirect("OManage.aspx?ty=0&Id=100");
    }
}
