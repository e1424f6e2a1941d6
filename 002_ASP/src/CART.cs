/*
 * Keeps a shopping cart as one delimited string in session state and issues order numbers for it.
 * Each cart record holds seven '|'-separated fields in the order Product_Id, SL, JG, BZ, LOGO, MC,
 * JF, and records are joined by '#'. CartAdd, CartDel and CartCountAdd each split
 * Session["Cart_List"], rebuild it and write it back. OrderNoCreate writes a '#'-joined list of
 * numbers to Session["Cart_No"] and keeps the last one in the static LastOno, which sCART also
 * reads and writes. userZk reads level data for the session user, and userUp raises user levels.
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

/// <summary>
///CART 的摘要说明
/// </summary>
public class CART
{
	public CART()
	{
	}
    //加入到CART
    public static void CartAdd(string Product_Id, string SL, string JG, string BZ, string LOGO, string MC, string JF)
    {
        string cartnew = "";//构建cart
        // The session entry must already hold a value, because ToString is called on it; an empty
        // string means an empty cart.
        string cart = HttpContext.Current.Session["Cart_List"].ToString();//原数据
        if (cart + "a" == "a")//若空
        {
            HttpContext.Current.Session["Cart_List"] = Product_Id + "|" + SL + "|" + JG + "|" + BZ + "|" + LOGO + "|" + MC + "|" + JF;
        }
        else//若已有
        {
            string[] carts = cart.Split('#');//拆分数据                        
            string[] cartss = { "", "", "", "", "", "", "" };
            bool key = true;
            for (int i = 0; i < carts.Length; i++)
            {
                cartss = carts[i].Split('|');//拆分
                if (cartss[0] == Product_Id)//若已存在
                {
                    // A repeat add raises SL by exactly one and ignores the SL argument; for
                    // example, a stored record 7|2|... becomes 7|3|... when CartAdd is called
                    // again with id 7.
                    int a = int.Parse(cartss[1]);//取数，带入转化
                    a++;//修改SL数量+1
                    cartss[1] = a.ToString();//整回数据
                    key = false;
                }
                // The whole cart is rebuilt on every pass, but cartnew is stored only when a match
                // was found. Each piece starts with '#', which Substring(1) removes after the
                // loop.
                cartnew = cartnew + "#" + cartss[0] + "|" + cartss[1] + "|" + cartss[2] + "|" + cartss[3] + "|" + cartss[4] + "|" + cartss[5] + "|" + cartss[6];
            }
            cartnew = cartnew.Substring(1);//去首#                
            if (key)//不存在，>加入
            {
                HttpContext.Current.Session["Cart_List"] = cart + "#" + Product_Id + "|" + SL + "|" + JG + "|" + BZ + "|" + LOGO + "|" + MC + "|" + JF;
            }
            else//存在>整合
            {
                HttpContext.Current.Session["Cart_List"] = cartnew;
            }
        }
    }

    //删除CART
    public static void CartDel(string Product_Id)
    {
        string cart = HttpContext.Current.Session["Cart_List"].ToString();//原数据
        string cartnew = "";
        string[] carts = cart.Split('#');//拆分数据                                     
        foreach (string d in carts)
        {
            string[] cartss = d.Split('|');
            // Records with a different id are copied, and every record with the given id is
            // dropped.
            if (cartss[0] != Product_Id)//当不等于选中的ID时，重整INPUT

                cartnew = cartnew + "#" + cartss[0] + "|" + cartss[1] + "|" + cartss[2] + "|" + cartss[3] + "|" + cartss[4] + "|" + cartss[5] + "|" + cartss[6];//添加此条数据
        }
        // If the removed record was the only one, cartnew stays empty and is stored as the empty
        // cart.
        if (cartnew + "a" != "a")
        {
            cartnew = cartnew.Substring(1);//去首#
        }

        
        HttpContext.Current.Session["Cart_List"] = cartnew;
    }

    //修改INPUT
    public static void CartCountAdd(string Product_Id, string Product_Count)
    {
        string cart = HttpContext.Current.Session["Cart_List"].ToString();//原数据
        string cartnew = "";
        string[] carts = cart.Split('#');//拆分数据
        foreach (string d in carts)
        {
            string[] cartss = d.Split('|');
            if (cartss[0] == Product_Id)//当等于选中的ID时，修改SL
            {
                cartss[1] = Product_Count;
            }
            cartnew = cartnew + "#" + cartss[0] + "|" + cartss[1] + "|" + cartss[2] + "|" + cartss[3] + "|" + cartss[4] + "|" + cartss[5] + "|" + cartss[6];//整回数据                      
        }
        cartnew = cartnew.Substring(1);//去首#
        HttpContext.Current.Session["Cart_List"] = cartnew;
    }

    //本进程最后发出的订单号：已发出而尚未存入cpo的号不再发给别人
    public static string LastOno = "";

    //生成订单号
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static void OrderNoCreate(int l)
    {
        string ono = "";
        int no = 0;
        string s1, s2, s3, s4, s5, s6;
        s1 = DateTime.Now.Year.ToString();
        s2 = DateTime.Now.Month.ToString();
        s3 = DateTime.Now.Day.ToString();
        s4 = DateTime.Now.Hour.ToString();
        s5 = DateTime.Now.Minute.ToString();
        s6 = DateTime.Now.Second.ToString();
        if (s2.Length == 1)
        {
            s2 = "0" + s2;
        }
        if (s3.Length == 1)
        {
            s3 = "0" + s3;
        }
        if (s4.Length == 1)
        {
            s4 = "0" + s4;
        }
        if (s5.Length == 1)
        {
            s5 = "0" + s5;
        }
        if (s6.Length == 1)
        {
            s6 = "0" + s6;
        }

        // s is the current local time as fourteen digits: the year, then a two-digit month, day,
        // hour, minute and second. Every number issued in that second starts with it.
        string s = s1 + s2 + s3 + s4 + s5 + s6;
        s1 = DB.Readzid("select top 1 ono from cpo where ono like '" + s + "%' order by ono desc", "Ono");        
        // Numbers already handed out in this second but not yet stored sort above the stored
        // maximum. LastOno takes over when it has the same prefix and sorts higher.
        if (CART.LastOno.StartsWith(s) && string.CompareOrdinal(CART.LastOno, s1) > 0)
        {
            s1 = CART.LastOno;
        }
        // With no earlier number in this second, numbering starts at 0001; for l = 3 the result is
        // s0001#s0002#s0003.
        if (s1 + "a" == "a")
        {
            for (int i = 0; i < l; i++)
            {
                no = i + 1;
                s1 = no.ToString();
                if (s1.Length == 1)
                {
                    s1 = "000" + s1;
                }
                if (s1.Length == 2)
                {
                    s1 = "00" + s1;
                }
                if (s1.Length == 3)
                {
                    s1 = "0" + s1;
                }
                ono = ono + "#" + s + s1;
            }
            ono = ono.Substring(1);
        }
        else
        {
            // The suffix after the prefix is parsed and counted up. If the highest is s0005 and l
            // = 2, the result is s0006#s0007.
            s1 = s1.Substring(s.Length);
            no = int.Parse(s1);
            for (int i = 0; i < l; i++)
            {
                no++;
                s1 = no.ToString();
                if (s1.Length == 1)
                {
                    s1 = "000" + s1;
                }
                if (s1.Length == 2)
                {
                    s1 = "00" + s1;
                }
                if (s1.Length == 3)
                {
                    s1 = "0" + s1;
                }
                ono = ono + "#" + s + s1;
            }
            ono = ono.Substring(1);
        }
        CART.LastOno = ono.Substring(ono.LastIndexOf('#') + 1);
        HttpContext.Current.Session["Cart_No"] = ono;
    }

    public static double[] userZk()
    {
        double[] zk1 = { 1, 1 };
        long uid;
        // Defaults of 1 and 1 are returned for user id "0", for a non-numeric id, or when no level
        // row matches; if several rows come back, the last one wins.
        if (HttpContext.Current.Session["user_id"].ToString() != "0" && long.TryParse(HttpContext.Current.Session["user_id"].ToString(), out uid))
        {
            foreach (DataRow d in DB.GetTable("select ul.zk,ul.score from u,ul where u.ul=ul.id and u.id=" + uid.ToString()).Rows)
            {
                zk1[0] = double.Parse(d["zk"].ToString());
                zk1[1] = double.Parse(d["score"].ToString());
            }
        }
        return zk1;
    }

    public static void userUp()
    {
        // Each call raises every qualifying user by one level only, so a user whose money2 passes
        // several thresholds needs repeated calls.
        DB.ExecuteSql("update u set ul=ul+1 where id in (select u.id from u,ul where u.ul=ul.id and ul.exp<=u.money2)");
    }
}
