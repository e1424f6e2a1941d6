/*
 * Confirms a cart that is paid for with the user's score. Page_Load admits only a logged-in user
 * with a non-empty Session["sCart_List"], then builds the choice of saved delivery addresses. It
 * calls ShowCartList, which renders the cart into Pays and zMoney for the markup and disables
 * checkout when the score is too low. btn_ok_Click1 takes the chosen or typed address and deducts
 * the total score. It then writes the score record, the cpo order header and one cpos line per
 * cart entry, adjusts stock, and clears the cart from the session.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Product_sCartConfirmation : System.Web.UI.Page
{
    public string Pays;  //显示所有购物车信息。
    public string zMoney;//总额

    /// <summary>
    /// sidz goes into the style of the typed-address area: hidden when saved addresses exist and
    /// shown when there are none. isFoundFlase holds the warning shown when the score is too low.
    /// </summary>
    public string sidz;   //其它收货地址区域的显示样式
    public string  isFoundFlase;

    public string cmbProvince;
    public string cmbCity;
    public string cmbArea;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Session["user_id"] must be set. "0" means not logged in, and the login page is told to
        // return here afterwards.
        if (Session["user_id"].ToString() == "0")
        {
            Response.Redirect("../passport/login.aspx?redirect=../cart/sConfirmation.aspx");//这一行要加入，跳转至login.aspx，否则无法登录。
            Response.End();
        }
        if (Session["sCart_List"].ToString() + "a" == "a")
        {
            Response.Redirect(STR.goURL("Integration", "1"));
            Response.End();
        }
        if (!IsPostBack)
        {
            if (Session["user_id"].ToString() != "0")//从用户登录信息表中，显示用户地区。
            {
                // s is the index of the item just added, so that its Value and Selected flag can
                // be set. Adding an item by text alone would make the text its value.
                int s = 0;  //默认
                foreach (DataRow Dr in DB.GetTable("select * from udz where uid=" + Session["user_id"].ToString()).Rows)
                {
                    udz1.Items.Add(Dr["dq1"].ToString() + Dr["dq2"].ToString() + Dr["dq3"].ToString() + " " + Dr["address"].ToString() + "(收货人：" + Dr["name"].ToString() + " 电话：" + Dr["tel"].ToString() + " 邮编：" + Dr["code"].ToString() + ")");
                    udz1.Items[s].Value = Dr["id"].ToString();
                    if (Dr["state"].ToString() == "1")//是否被选定
                    {
                        udz1.Items[s].Selected = true;
                    }
                    s = s + 1;
                    // This is set for every saved address, so after the loop it is still null only
                    // when the user has none.
                    sidz = "display:none";
                }

                //增加其它项，以供用户选择。
                udz1.Items.Add("其它收货地址");
                // The extra entry comes last, at index s, with value "0". btn_ok_Click1 treats "0"
                // as a typed address.
                udz1.Items[s].Value = "0";

                // With no saved addresses, index 0 is the extra entry, so it is selected and the
                // address fields are shown.
                if (sidz + "a" == "a")
                {
                    udz1.Items[0].Selected = true;
                    sidz = "display:block";
                }
                udz1.Attributes.Add("onclick", "select()");

                btn_ok.Attributes.Add("onclick", "return check_form();");

                ShowCartList();
            }
            else
            {
                Response.End();
            }


        }
    }
    private void ShowCartList()
    {
        // Entries are split on '#' and their fields on '|'. Position 0 is the cp id and link key,
        // and positions 1 and 2 are multiplied for the line total. Positions 3 and 5 fill the name
        // cell, 4 is the image src, and 6 fills its own cell, so every entry needs all seven
        // fields.
        string cartlist = Session["sCart_List"].ToString();   //取得购物车列表：字符串格式：0001|1|100#0002|12|20
        sCART.OrderNoCreate(1);    //生成订单编号。
        string[] CartItm = cartlist.Split('#');       //所有购物商品信息,存入字符串数组中
        string[] CartId = new string[] { "", "", "", "", "", "", "", "", "" }; //每个商品单独存储。
        string Spays = "";//显示字符串
        double Money = 0;
        double Money2 = 0;

        if (cartlist.Length > 0)
        {
            Money = 0;
            for (int s = 0; s < CartItm.Length; s++)
            {
                CartId = CartItm[s].Split('|');//开始遍历CART序列：Id 数量
                using (SqlConnection Conn = new SqlConnection(DB.connectionString))
                {
                // The product is looked up by a parameterized id only to show s_jg struck through.
                // The rest of the row comes from the cart entry itself.
                SqlCommand Cmd = new SqlCommand("select * from cp where id=@id", Conn);
                Cmd.Parameters.AddWithValue("@id", CartId[0]);
                Conn.Open();
                SqlDataReader S_reader = Cmd.ExecuteReader();//查询出数据
                if (S_reader.Read())
                {
                    Spays = Spays + "<tr>"
                                    + "<td><a href='" + STR.goURL("score", CartId[0]) + "'><img width='80' height='60' src='" + CartId[4] + "' /></a></td>"
                                    + "<td><a href='" + STR.goURL("score", CartId[0]) + "'>" + CartId[5] + "</a><br>" + CartId[3] + "</td>"
                                    + "<td><span class='cgray'><strike>￥" + STR.JG(S_reader["s_jg"].ToString(), 1) + "</strike></span></td>"
                                    + "<td><span class='green'>" + CartId[2] + "</span></td>"
                                    + "<td class='Cart_I4'>" + CartId[1] + "</td>"
                                    + "<td><span>" + CartId[6] + "</span></td>";
                    // The line total is position 2 times position 1, so 2 units at 50 give 100.
                    Money2 = double.Parse(CartId[2]) * double.Parse(CartId[1]);
                    Spays = Spays + "<td><span class='green'>" + STR.JG(Money2.ToString(), 1) + "</span></td></tr>";
                };
                S_reader.Close();
                }
                // The total is added after the lookup. An entry whose id is missing from cp still
                // counts towards the total, even though it renders no row. Position 1 must be
                // whole-number text here because of int.Parse.
                Money = Money + double.Parse(CartId[2]) * int.Parse(CartId[1]);//积分兑换
            }
            zMoney = "<p>订购单号：" + Session["sCart_No"].ToString() + "</p><p>+ 运费：免运费</p><p class=\"all\"><span class=\"corg fb\">订单总计：" + Money + "</span></p>";

            //判断sql数据库中当前用户的积分数量是否大于或等于支付价格。
            String sql1 = DB.Readzid("select count(id) as ts from u where score>=" + Money.ToString() + " and id=" + Session["user_id"].ToString(), "ts");
            // The count above is "0" when the user's score is below the total, for example a score
            // of 120 against 130. Checkout is then disabled and the warning is filled.
            if (sql1 == "0")
            {
                btn_ok.Enabled = false;
                isFoundFlase = "<li class=\"notice-msg\"><ul><li><span>购物车内商品所需积分大于您当前可用积分，请修改后结算。购物车所需积分：" + Money + ";</span></li></ul></li>";
            }

            Pays = Spays;  //一定要注意，后台数据传到前台显示的字符串，注意不能用 String Spays只能用public String。
        }
    }

    protected void btn_ok_Click1(object sender, EventArgs e)//购物车内容确认，并插入数据库。
    {
        string[] upsz = new string[] { "", "", "", "", "", "", "" };       //订单地址信息
        string s = this.udz1.SelectedValue.ToString();                     //选择地址。s=0则表示其它地址。
        if (s == "0")
        {
            // Province, city and area come from the posted form fields of those names and are
            // joined in front of the typed street address.
            string Sprovince = Request.Form["cmbProvince"];
            string Scity = Request.Form["cmbCity"];
            string Sarea = Request.Form["cmbArea"];
            string Saddress = STR.GetStr(OADDRESS.Text, 80);

            upsz[0] = STR.GetStr(ONAME.Text, 8);                           //收货人姓名
            upsz[1] = Sprovince + Scity + Sarea + Saddress;  //收货地址
            upsz[2] = STR.GetStr(OTEL.Text, 13);                           //电话
            upsz[3] = STR.GetStr(OPHONE.Text, 13);                         //手机
            upsz[4] = STR.GetStr(OCODE.Text, 6);                           //邮编
        }
        else
        {
            // A saved address is loaded by id. If no row matches, every slot stays empty and the
            // completeness check below rejects the order.
            foreach (DataRow dr in DB.GetTable("select * from udz where Id=" + STR.StrToInt(s)).Rows)
            {
                upsz[0] = dr["name"].ToString(); //收货人姓名
                upsz[1] = dr["dq1"].ToString() + dr["dq2"].ToString() + dr["dq3"].ToString() + dr["address"].ToString();  //收货地址
                upsz[2] = dr["tel"].ToString();  //电话
                upsz[3] = dr["phone"].ToString();//手机
                upsz[4] = dr["code"].ToString(); //邮编
            }
        }
        upsz[5] = "0"; //运费，暂时0元
        upsz[6] = "无备注";  //交易备注，如果用户输入则更换
        if (s_bz.Text + "a" != "a")
        {
            upsz[6] = s_bz.Text;
        }

        // Name and address are required, plus at least one of the two phone numbers in slots 2 and
        // 3.
        if (upsz[0] != "" && upsz[1] != "")
        {
            if (upsz[2] != "" || upsz[3] != "")
            {
                string OrderNo = Session["sCart_No"].ToString();   //取得订单编号
                string[] Orders = new string[] { "", "", "", "", "", "", "" };      //订购产品，请看下面循环
                //生成订购单。
                string CartList = Session["sCart_List"].ToString();   //取得购物车列表
                string[] CartItem = CartList.Split('#');           //所有购物商品
                string SqlS = "";//SQL语句

                int ScoreCount = 0;   //购物车里面所有商品消耗的积分累加值。
                int PsCount = 0;      //累计订货量。
                //Key|Number|Score|Jg|Pic|Name
                //需要Score Number，计算总额。
                for (int i = 0; i < CartItem.Length; i++)
                {
                    Orders = CartItem[i].Split('|');
                    // int.Parse requires positions 1 and 2 to be whole numbers here. ScoreCount
                    // matches the total ShowCartList showed. PsCount is the total quantity and is
                    // stored as OScore.
                    ScoreCount = ScoreCount + (int.Parse(Orders[1]) * int.Parse(Orders[2]));
                    PsCount = PsCount + int.Parse(Orders[1]);
                };

                // The deduction applies only while score is at least ScoreCount, so the balance
                // cannot go below zero. The order is written only when DB.ExecuteSql returns 1 for
                // this update. If the score dropped after the page was shown, the user gets the
                // alert instead.
                if (DB.ExecuteSql("update u set score=score-" + ScoreCount.ToString() + " where id=" + Session["user_id"].ToString() + " and score>=" + ScoreCount.ToString()) == 1)
                {
                    DB.ExecuteSql("insert into us(uid,vt,v,bz) values(" + Session["user_id"].ToString() + ",'兑换','-" + ScoreCount.ToString() + "','-')");//用户记录

                    //产品订购主表
                    SqlS = "insert into cpo(Ono,uid,Payment,Ship,state,Moneys,Oname,Oaddress,Otel,Ophone,Ocode,Invoice,OYf,BZ,OScore,otype) values(@Ono," + Session["user_id"].ToString() + ",'积分兑换','卖家配送','100'," + ScoreCount.ToString() + ",@Oname,@Oaddress,@Otel,@Ophone,@Ocode,@Invoice,0,@BZ," + PsCount.ToString() + ",'0')";
                    // The header stores ScoreCount as Moneys and fixed text for payment, shipping
                    // and state. The address slots and the remark go in as parameters.
                    using (SqlConnection Conn = new SqlConnection(DB.connectionString))
                    {
                        SqlCommand Cmd = new SqlCommand(SqlS, Conn);
                        Cmd.Parameters.AddWithValue("@Ono", OrderNo);
                        Cmd.Parameters.AddWithValue("@Oname", upsz[0]);
                        Cmd.Parameters.AddWithValue("@Oaddress", upsz[1]);
                        Cmd.Parameters.AddWithValue("@Otel", upsz[2]);
                        Cmd.Parameters.AddWithValue("@Ophone", upsz[3]);
                        Cmd.Parameters.AddWithValue("@Ocode", upsz[4]);
                        Cmd.Parameters.AddWithValue("@Invoice", upsz[5]);
                        Cmd.Parameters.AddWithValue("@BZ", upsz[6]);
                        Conn.Open();
                        Cmd.ExecuteNonQuery();
                    }
                    //生成订购单字列。取得本订单的id。
                    String OrderNo_Ids = DB.Readzid("select id from cpo where ono=@ono", "id", new SqlParameter("@ono", OrderNo));
                    // Every line item uses the id that was read back by order number, so that
                    // number must match only the header just inserted.
                    for (int i = 0; i < CartItem.Length; i++)
                    {
                        // Cart positions map to cpos columns: 0 to PId, 5 to PName, 1 to PSl, 2 to
                        // PJg and 3 to Pbz.
                        Orders = CartItem[i].Split('|');
                        //产品订购字表。
                        SqlS = "insert into cpos(OId,PId,PName,PSl,PJg,Pbz,uid) values(" + OrderNo_Ids + ",@PId,@PName,@PSl,@PJg,@Pbz," + Session["user_id"].ToString() + ")";
                        using (SqlConnection Conn = new SqlConnection(DB.connectionString))
                        {
                            SqlCommand Cmd = new SqlCommand(SqlS, Conn);
                            Cmd.Parameters.AddWithValue("@PId", Orders[0]);
                            Cmd.Parameters.AddWithValue("@PName", Orders[5]);
                            Cmd.Parameters.AddWithValue("@PSl", Orders[1]);
                            Cmd.Parameters.AddWithValue("@PJg", Orders[2]);
                            Cmd.Parameters.AddWithValue("@Pbz", Orders[3]);
                            Conn.Open();
                            Cmd.ExecuteNonQuery();
                        }
                    };
                    //产品计数部分,对购物车中的积分兑换的产品减少现有量，增加销售量。
                    DB.ExecuteSql("update cp set s_sl=s_sl-(select sum(psl) from cpos where oid=" + OrderNo_Ids + " and pid=cp.id),s_buy=s_buy+(select sum(psl) from cpos where oid=" + OrderNo_Ids + " and pid=cp.id) where id in (select pid from cpos where oid=" + OrderNo_Ids + ")");
                    // The stock update above sums this order's quantities per product. A product
                    // in two cart entries of 2 and 3 units therefore loses 5 from s_sl and gains 5
                    // in s_buy. Clearing the cart and the order number afterwards means reloading
                    // this page redirects away instead of ordering again.
                    Session["sCart_List"] = "";
                    Session["sCart_No"] = "";
                    Response.Write("<script language='javascript'>top.location.href='ssucceed.aspx?Id=" + OrderNo_Ids + "';</script>");
                }
                else
                {
                    Response.Write("<script language='javascript'>alert('您的积分不够。');location.href='sConfirmation.aspx';</script>");
                    Response.End();
                }
            }
            else
            {
                Response.Write("<script language='javascript'>alert('收货地址资料不完整，请再检查一次。');</script>");
            }
        }
        else
        {
            Response.Write("<script language='javascript'>alert('收货地址资料不完整，请再检查一次。');</script>");
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox OADDRESS;
    protected global::System.Web.UI.WebControls.TextBox OCODE;
    protected global::System.Web.UI.WebControls.TextBox ONAME;
    protected global::System.Web.UI.WebControls.TextBox OPHONE;
    protected global::System.Web.UI.WebControls.TextBox OTEL;
    protected global::System.Web.UI.WebControls.Button btn_ok;
    protected global::System.Web.UI.WebControls.TextBox s_bz;
    protected global::System.Web.UI.WebControls.RadioButtonList udz1;
    #endregion
}
