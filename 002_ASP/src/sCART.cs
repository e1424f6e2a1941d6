/*
 * Keeps a second shopping cart in Session["sCart_List"] with the same string layout as CART:
 * '#'-joined records of seven '|'-separated fields, Product_Id, SL, JG, BZ, LOGO, MC, JF. Adding,
 * deleting and changing counts each split the stored string, rebuild it and store it back.
 * OrderNoCreate writes its '#'-joined numbers to Session["sCart_No"] but reads and updates
 * CART.LastOno, so both carts continue from one shared last-issued number.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
///sCART 的摘要说明
/// </summary>
public class sCART
{
	public sCART()
	{
	}
//加入到CART
    public static void CartAdd(string Product_Id, string SL, string JG, string BZ, string LOGO, string MC, string JF)
    {
        string cartnew = "";//构建cart
        // Session["sCart_List"] must be set before the call because ToString is called on it; the
        // empty string is the empty cart.
        string cart = HttpContext.Current.Session["sCart_List"].ToString();//原数据
        if (cart + "a" == "a")//若空
        {
            HttpContext.Current.Session["sCart_List"] = Product_Id + "|" + SL + "|" + JG + "|" + BZ + "|" + LOGO + "|" + MC + "|" + JF;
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
                    // An existing product gains exactly one in SL regardless of the SL argument,
                    // so a stored 4|1|... becomes 4|2|....
                    int a = int.Parse(cartss[1]);//取数，带入转化
                    a++;//修改SL数量+1
                    cartss[1] = a.ToString();//整回数据
                    key = false;
                }
                // Each rebuilt record is prefixed with '#', and the first one is stripped after
                // the loop.
                cartnew = cartnew + "#" + cartss[0] + "|" + cartss[1] + "|" + cartss[2] + "|" + cartss[3] + "|" + cartss[4] + "|" + cartss[5] + "|" + cartss[6];
            }
            cartnew = cartnew.Substring(1);//去首#                
            if (key)//不存在，>加入
            {
                // A product not yet present is appended to the end of the original string, which
                // leaves existing records exactly as stored.
                HttpContext.Current.Session["sCart_List"] = cart + "#" + Product_Id + "|" + SL + "|" + JG + "|" + BZ + "|" + LOGO + "|" + MC + "|" + JF;
            }
            else//存在>整合
            {
                HttpContext.Current.Session["sCart_List"] = cartnew;
            }
        }
    }

//删除CART
    public static void CartDel(string Product_Id)
    {
        string cart = HttpContext.Current.Session["sCart_List"].ToString();//原数据
        string cartnew = "";
        string[] carts = cart.Split('#');//拆分数据                                     
        foreach (string d in carts)
        {
            string[] cartss = d.Split('|');
            // Every record with the given id is left out.
            if (cartss[0] != Product_Id)//当不等于选中的ID时，重整INPUT

                cartnew = cartnew + "#" + cartss[0] + "|" + cartss[1] + "|" + cartss[2] + "|" + cartss[3] + "|" + cartss[4] + "|" + cartss[5] + "|" + cartss[6];//添加此条数据
        }
        // Removing the last record leaves an empty string as the stored cart.
        if (cartnew + "a" != "a")
        {
            cartnew = cartnew.Substring(1);//去首#
        }
        HttpContext.Current.Session["sCart_List"] = cartnew;
    }

//修改INPUT
    public static void CartCountAdd(string Product_Id, string Product_Count)
    {
        string cart = HttpContext.Current.Session["sCart_List"].ToString();//原数据
        string cartnew = "";
        string[] carts = cart.Split('#');//拆分数据
        foreach (string d in carts)
        {
            string[] cartss = d.Split('|');
            if (cartss[0] == Product_Id)//当等于选中的ID时，修改SL
            {
                // Product_Count replaces SL as text, without any parsing.
                cartss[1] = Product_Count;
            }
            cartnew = cartnew + "#" + cartss[0] + "|" + cartss[1] + "|" + cartss[2] + "|" + cartss[3] + "|" + cartss[4] + "|" + cartss[5] + "|" + cartss[6];//整回数据                      
        }
        cartnew = cartnew.Substring(1);//去首#
        HttpContext.Current.Session["sCart_List"] = cartnew;
    }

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

        // The prefix is fourteen digits of local time, from year to second, with each part after
        // the year padded to two digits.
        string s = s1 + s2 + s3 + s4 + s5 + s6;
        s1 = DB.Readzid("select top 1 ono from cpo where ono like '" + s + "%' order by ono desc", "Ono");
        // The shared CART.LastOno wins over the stored maximum when it has the same prefix and
        // sorts higher, which covers numbers issued but not yet saved.
        if (CART.LastOno.StartsWith(s) && string.CompareOrdinal(CART.LastOno, s1) > 0)
        {
            s1 = CART.LastOno;
        }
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
            // The suffix after the prefix is parsed and counted up; a stored s0012 with l = 1
            // yields s0013, padded to four digits.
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
        // The last number of the batch is the highest and becomes the new CART.LastOno.
        CART.LastOno = ono.Substring(ono.LastIndexOf('#') + 1);
        HttpContext.Current.Session["sCart_No"] = ono;
    }
}
