/*
 * Dialog page that shows the line items of one order (cpos joined with the product table cp) and
 * saves a rating for each. On submit it writes three scores and a text per line item in one
 * batched statement. Then it reads the order row, and if its state is 110 it credits the user
 * (unless the payment is the points-exchange value) and moves the order to state 111. Finally it
 * hands the order id back through window.returnValue and closes the window.
 */
using System;
using System.Data;

public partial class admin_shop_op : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // The converted id is kept in a label so the submit postback can still read it.
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                data1.DataSource = DB.Query("select a.*,b.s_mc,b.s_logo from cpos a,cp b where a.pid=b.id and oid=" + lab_id.Text);
                data1.DataBind();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string sql = "";
        string id = "0";
        string value = "";
        // Form fields are named by prefix plus line-item id: a, b and c for the scores and d for
        // the text.
        foreach (DataRow dr in DB.GetTable("select id from cpos where oid=" + lab_id.Text).Rows)
        {
            id = dr["id"].ToString();
            value = Request.Form["d" + id];
            // An empty or missing text becomes a fixed default text.
            if (value + "a" == "a")
            {
                value = "默认好评";
            }
            value = value.Replace("'", "''");
            // Each update is prefixed with ";" so they can be sent together as one batch.
            sql += ";update cpos set ptime=getdate(),pa=" + STR.StrToInt(Request.Form["a" + id]) + ",pb=" + STR.StrToInt(Request.Form["b" + id]) + ",pc=" + STR.StrToInt(Request.Form["c" + id]) + ",pvalue='" + value + "' where id=" + id;
        }
        if (sql + "a" != "a")
        {
            // Drops the leading ";" of the first statement.
            sql = sql.Substring(1);
        }
        DB.ExecuteSql(sql);
        string uid = "0";
        string state = "000";
        string oscore = "0";
        string moneys = "0";
        string payment = "";
        // If the order row exists it fills these values, and the last row wins. Without it, state
        // stays "000", which skips the crediting step.
        foreach (DataRow dr in DB.GetTable("select uid,state,oscore,moneys,payment from cpo where id=" + lab_id.Text).Rows)
        {
            uid = dr["uid"].ToString();
            state = dr["state"].ToString();
            oscore = dr["oscore"].ToString();
            moneys = dr["moneys"].ToString();
            payment = dr["payment"].ToString();
        }
        if (state == "110")
        {
            // For every other payment type, moneys is added to money2 and oscore to score, and a
            // record of the points is added to us with the order id.
            if (payment != "积分兑换")	//会返还积分和金额
            {
                DB.ExecuteSql("update u set money2=money2+" + moneys + ",score=score+" + oscore + " where id=" + uid);
                DB.ExecuteSql("insert into us(uid,vt,v,bz) values(" + uid + ",'购物','+" + oscore + "','订单编号:" + lab_id.Text + "')");
            }
            // The state change and CART.userUp run whatever the payment type, but only when the
            // state was 110.
            DB.ExecuteSql("update cpo set state='111',Time4=getdate() where Id=" + lab_id.Text);
            CART.userUp();
        }
        Response.Write("<script>window.returnValue='" + lab_id.Text + "';window.close();</script>");
        Response.End();
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label lab_id;
    protected global::System.Web.UI.WebControls.Repeater data1;
    #endregion
}
