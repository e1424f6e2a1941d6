/*
 * Renders one bundle page from the tc row named by the Id query value, and only when that row's
 * state is '1'. The row's pid and pjg columns are parallel comma lists: the n-th price in pjg is
 * the bundle price of the n-th product id in pid. For every cp row in pid, it appends HTML with
 * the product's link, image, original price, stock and bundle price, plus a hidden radio list
 * built from kzvalue. The totals end up in yuanjia (the sum of s_jg), xianjia (the sum of pjg) and
 * jieyue (their difference). The page markup reads these public fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
public class aspx_Packages : System.Web.UI.Page
{
    public string tcid;
    public string tcmc;
    public string pic1;
    public string alpic;
    public string yuanjia;
    public string xianjia;
    public string jieyue;
    public string yunfei;
    public string scjg;
    public string taocanText;
    public string tcdetails;
    protected control_header Header1;
    protected control_footer Footer1;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                tcid = STR.StrToInt(Request.QueryString["Id"]);
                string pid = "0";
                string cpjg = "0";
                string kz1Name = "";
                string kz1Value = "";

                // If no row matches, every public field stays null and the page renders empty
                // values.
                foreach (DataRow dr in DB.GetTable("select * from tc where id=" + tcid + " and state='1'").Rows)
                {
                    // tcid is replaced by the row's own id, so the check below uses the database
                    // value.
                    tcid = dr["id"].ToString();
                    tcmc = dr["s_mc"].ToString();
                    pid = dr["pid"].ToString();
                    cpjg = dr["pjg"].ToString();
                    // For example, pid "3,7" with pjg "50,80" gives product 3 the bundle price 50
                    // and product 7 the price 80.
                    string[] lsList = cpjg.Split(',');
                    tcdetails = STR.ToText(dr["s_details"].ToString());
                    // A freight value of "0" shows a fixed text; any other value is shown followed
                    // by a currency unit.
                    if (dr["s_fre"].ToString() == "0")
                    {
                        yunfei = "卖家承担运费";
                    }
                    else
                    {
                        yunfei = dr["s_fre"].ToString() + "元";
                    }
                    if (tcid != "0")
                    {
                        //得到式套餐的商品价格
                        double cp_tcjg = 0;

                        // Rows come back in database order, not pid order, so each bundle price is
                        // matched by position lookup below, not by loop index.
                        DataTable tab = DB.GetTable(@"select id,s_mc,s_logo,s_jg,s_sl,kzname,kzvalue from cp where id in (" + pid + ")");
                        double c_tcjg = 0;
                        for (int i = 0; i < lsList.Length; i++)
                        {
                            // Every pjg entry must parse as a number; an empty entry, such as one
                            // left by a trailing comma, makes double.Parse throw. For example,
                            // "50,80" totals 130.
                            c_tcjg += double.Parse(lsList[i]);
                        }
                        string[] pidList = pid.Split(',');
                        foreach (DataRow drd in tab.Rows)
                        {
                            cp_tcjg += double.Parse(drd["s_jg"].ToString());
                            // pic1 is overwritten on each row, so it ends as the first logo of the
                            // last product returned.
                            pic1 = STR.FirstLogo(drd["s_logo"].ToString(), "");
                            // alpic starts null; string concatenation treats null as empty, so the
                            // first item needs no initialisation.
                            alpic = alpic + "<li><img src=\"" + STR.FirstLogo(drd["s_logo"].ToString(), "78_62/") + "\" zom=\"" + STR.FirstLogo(drd["s_logo"].ToString(), "") + "\" /></li>";

                            kz1Name = drd["kzname"].ToString();
                            kz1Value = drd["kzvalue"].ToString();
                            
                            // The bundle price comes from the position of this row's id in
                            // pidList. With pid "3,7", row id 7 gives index 1 and price "80". An
                            // id missing from pid gives -1, and indexing with it throws.
                            taocanText += "<div class=\"tcbox\"><div class=\"tccp\"><div class=\"tccpl\">" +
                            "<a href=\"" + STR.goURL("products", drd["id"].ToString()) + "\"><img src=\"" + STR.FirstLogo(drd["s_logo"].ToString(), "78_62/") + "\" /></a></div>" +
                            "<div class=\"tccpr\"><a href=\"" + STR.goURL("products", drd["id"].ToString()) + "\">" + drd["s_mc"].ToString() + "</a><br />原价:￥" + STR.JG(drd["s_jg"].ToString(), 1) + "(库存" + drd["s_sl"].ToString() + "件) " +
                            "现价:￥" + lsList[Array.IndexOf(pidList, drd["id"].ToString())] + "</div></div>";
                            // The test holds only when kz1Value is non-empty, because both null +
                            // "a" and "" + "a" equal "a".
                            if (kz1Value + "a" != "a")
                            {
                                // kzvalue entries are separated by '|' and each holds
                                // "price,label". For example, "10,Red|12,Blue" yields two items
                                // with jg 10 and 12. An entry without a comma makes splitTemp2[1]
                                // throw.
                                string[] splitTemp = kz1Value.Split('|');
                                kz1Value = "<div style=\"display:table\">" + kz1Name + ":<ul class=\"propert\">";
                                string[] splitTemp2 = new string[] { "", "" };
                                for (int j = 0; j < splitTemp.Length; j++)
                                {
                                    splitTemp2 = splitTemp[j].Split(',');
                                    // The radio name includes the product id, so each product's
                                    // options form their own group; the value keeps the whole
                                    // "price,label" entry.
                                    kz1Value += "<li jg=\"" + splitTemp2[0] + "\"><input type=\"radio\" name=\"bz" + drd["id"].ToString() + "\" value=\"" + splitTemp[j] + "\" style=\"display:none\" />" + splitTemp2[1] + "</li>";
                                }
                                kz1Value += "</ul></div>";
                            }
                            // The closing div is appended even when there are no options, so every
                            // tcbox stays balanced.
                            taocanText += kz1Value + "</div>";
                        }
                        
                        yuanjia = cp_tcjg.ToString();
                        xianjia = c_tcjg.ToString();
                        // The saving is original minus bundle total, for example 150 - 130 = 20;
                        // it goes negative if the bundle costs more.
                        cp_tcjg = cp_tcjg - c_tcjg;
                        jieyue = cp_tcjg.ToString();
                        scjg = xianjia;
                    }
                }
            }
            else
            {
                // Ending the response here stops the page before any markup renders.
                Response.Write("找不到商品;");
                Response.End();
            }
        }
    }

}
