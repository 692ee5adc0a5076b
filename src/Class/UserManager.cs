/*
 * Keeps one process-wide user record. GetInstance lazily creates the single object, and every
 * caller reads and writes the same public properties, so one caller's changes are seen by all.
 * Login state depends on whether an open ID or a phone number is set.
 */
namespace SoltaRa.Class
{
    /// <summary>
    /// 用户管理
    /// </summary>
    class UserManager
    {
        public static UserManager GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists. The
            // inner test stops two threads that both passed the outer test from each creating an
            // instance.
            if (instance == null)
            {
                lock(syncLock)
                {
                    if (instance == null)
                    {
                        instance = new UserManager();
                    }
                }
            }
            return instance;
        }

        private UserManager()
        {
        }

        public bool isLogin()
        {
            // Either identifier alone counts as logged in. When both are null or empty the result
            // is false; no other property is checked.
            if ((wxopenid != null && wxopenid.Length > 0) || (mobilephone != null && mobilephone.Length > 0))
            {
                return true;
            }

            return false;
        }

        public string loginType { get; set; }    //登录方式－－mobilephone|wxopenid
        public int id { get; set; }                       //id
        public string wxopenid { get; set; }          //微信开放ID
        public string mobilephone { get; set; }     //手机号码
        public string password { get; set; }      //密码
        public string nickname { get; set; }      //昵称
        public int sex { get; set; }                   //性别
        public string country { get; set; }      //国家
        public string province { get; set; }       //省份
        public string city { get; set; }               //城市
        public string headimgurl { get; set; }   //头像URL
        public int userType { get; set; }             //用户类型
        public int points { get; set; }                 //点数
        public int expireTime { get; set; }       //过期时间
        public string lastLoginIP { get; set; }   //最后注册登录
        public int lastLoginTime { get; set; }   //上次登录时间
        public int registerTime { get; set; }    //注册时间
        public int isVipAvailable { get; set; }  //是否是ＶＩＰ有效状态

        private static UserManager instance = null;
        private static readonly object syncLock = new object();
    }
}
