/*
 * Builds a signed payment gateway request URL. CreatUrl turns its arguments into nineteen
 * key=value pairs, puts them in ordinal order with BubbleSort, joins them with '&', appends key
 * and hashes the result with GetMD5. The same sorted pairs, with URL-encoded values, then follow
 * gateway, and sign and sign_type are added last.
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
using System.Text;
using System.Security.Cryptography;


namespace Gateway
{
    public class AliPay
    {
        /// <summary>
        /// 签名
        /// </summary>
        /// <param name="s"></param>
        /// <param name="_input_charset"></param>
        /// <returns></returns>
        public static string GetMD5(string s,string _input_charset)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            // The text is hashed as bytes of the named charset, so the same text under different
            // charsets gives different hashes.
            byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(s));
            StringBuilder sb = new StringBuilder(32);

            for (int i = 0; i < t.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, giving 32 characters; the byte 0x0a
                // prints as "a" and is padded to "0a".
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }

            return sb.ToString();
        }

    

        /// <summary>
        /// 冒泡排序
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string[] BubbleSort(string[] r)
        {
            // Sorts in place and returns the same array. Each pass walks from the end toward i and
            // carries the smallest remaining string down to index i, and a pass with no swap ends
            // the sort.
            for (int i = 0; i < r.Length; i++)//表示冒泡的轮数
            {
                bool swapped = false;//设置标志位
                for (int j = r.Length - 2; j >= i; j--)
                {
                    // Ordinal order compares character codes, so "_input_charset" sorts before all
                    // lowercase keys and "logistics_fee" sorts before "logistics_fee_1".
                    if (string.CompareOrdinal(r[j + 1], r[j]) < 0)
                    {
                        string temp = r[j + 1];
                        r[j + 1] = r[j];
                        r[j] = temp;
                        swapped = true;//如果有数据更换则将标志位设置为true
                    }
                }
                if (!swapped)
                {
                    break;
                }
            }
            return r;
        }

        public string CreatUrl(string gateway, string service, string partner,
     string sign_type,string out_trade_no, string subject, string body, string payment_type,
     string total_fee, string show_url, string seller_email, string key, string return_url,
     string _input_charset, string notify_url, string logistics_type, string logistics_fee, string logistics_payment,
    string logistics_type_1, string logistics_fee_1, string logistics_payment_1, 
     string quantity
     )
        {
            //步骤一：把所有参数进行BubbleSort排序,并通过&字符拼接成字符串
            string[] sort = { "service=" + service, "partner=" + partner, "subject=" + subject, "body=" + body, "out_trade_no=" + out_trade_no, "price=" + total_fee, "show_url=" + show_url, "payment_type=" + payment_type, "seller_email=" + seller_email, "notify_url=" + notify_url, "_input_charset=" + _input_charset, "return_url=" + return_url,
            "quantity="+quantity,

            "logistics_type="+logistics_type,
            "logistics_fee="+logistics_fee,
            "logistics_payment="+logistics_payment,

            "logistics_type_1="+logistics_type_1,
            "logistics_fee_1="+logistics_fee_1,
            "logistics_payment_1="+logistics_payment_1
        };

            // total_fee is signed and sent under the name price; gateway, key and sign_type are
            // not among the signed pairs.
            string[] Sortedstr = BubbleSort(sort);
            System.Text.StringBuilder sbOld = new System.Text.StringBuilder();

            for (int i = 0; i < Sortedstr.Length; i++)
            {
                if (i == Sortedstr.Length - 1)
                {
                    sbOld.Append(Sortedstr[i]);
                }
                else
                {
                    sbOld.Append(Sortedstr[i] + "&");
                }

            }

            // key is appended directly after the last pair, with no separator.
            sbOld.Append(key);
            //步骤二：把拼接后的字符串再与安全校验码直接连接起来
            string prestr1 = sbOld.ToString();
            //步骤三：把最终的字符串进行MD5加密
            string pre_sign = GetMD5(prestr1,_input_charset);

            //步骤四：把上一步骤产生的MD5加密串做为参数sign的值加入到请求参数之中，根据不同的传输方式产生最终的URL。
            char[] sp = { '=' };                       //分隔符可以根据不同情况调整
            StringBuilder sb = new StringBuilder();  //用stringbuilder 做字符串相加，减少内存开销
            sb.Append(gateway);
            for (int i = 0; i < Sortedstr.Length; i++)
            {
                // Splitting on the first '=' only keeps any '=' inside a value. The signature was
                // computed over the raw values, and only the URL carries encoded ones.
                sb.Append(Sortedstr[i].Split(sp, 2)[0] + "=" + HttpUtility.UrlEncode(Sortedstr[i].Split(sp, 2)[1]) + "&");
            }
            sb.Append("sign=" +pre_sign + "&sign_type=" + sign_type);
            return sb.ToString();
        }


    }
}
