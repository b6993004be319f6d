/*
 * CSLA identity built by the data portal. GetIdentity calls the LogSys database function with the
 * user name, system id and computer name and copies the returned account fields. If the account is
 * not locked and a matching Users row exists, the identity becomes authenticated and loads its
 * role names. Every other path gives an unauthenticated identity with an empty name and no roles.
 * UnauthenticatedIdentity(string) first calls LogOffSys for the named user through
 * DataPortal_Delete. The private Fetch is the one place that sets authentication state, name and
 * roles.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.Serialization;
using Csla.Data;

using SelviBex.DalLinq;


namespace SelviBex.Library.Security
{
    [Serializable()]
    public class SelviBexIdentity : ReadOnlyBase<SelviBexIdentity>, IIdentity
    {
        /// <summary>
        /// 重载己实现标辨类方法 
        /// </summary>
        /// <returns></returns>
        protected override object GetIdValue()
        {
            // The user name serves as the object's identity value for equality.
            return _name;
        }

        #region 属性

        bool _isAuthenticated = false;

        public string AuthenticationType
        {
            get { return "Csla"; }
        }

        /// <summary>
        /// Filled by Fetch; IsInRole uses List.Contains, so role names must match exactly,
        /// including case.
        /// </summary>
        List<string> _roles = new List<string>();

        string _name = "";

        internal bool IsInRole(string role)
        {
            return _roles.Contains(role);
        }

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
        }

        public string Name
        {
            get { return _name; }
        }

        public int Sid { get; set; }

        public bool ShowSid { get; set; }

        public string Referee { get; set; }

        public decimal RefRate { get; set; }

        public bool Locked { get; set; }

        public string SystemId { get; set; }

        public string ComputerName { get; set; }

        #endregion

        #region 共享工厂方法

        /// <summary>
        /// 不带参数表示自己是一个匿名用户
        /// </summary>
        /// <returns></returns>
        internal static SelviBexIdentity UnauthenticatedIdentity()
        {
            return new SelviBexIdentity();
        }

        /// <summary>
        /// A non-empty name is passed to DataPortal_Delete, which calls LogOffSys, before an empty
        /// identity is returned; a null or empty name skips that call.
        /// </summary>
        internal static SelviBexIdentity UnauthenticatedIdentity(string UserName)
        {
            // 做一个删除标记
            if (!string.IsNullOrEmpty(UserName))
            {
                DataPortal.Delete(
                new SingleCriteria<SelviBexIdentity, string>
                (UserName));
            }

           
            return new SelviBexIdentity();
        }

        /// <summary>
        /// 这个方法是每次验证时的入口
        /// </summary>
        /// <param name="username"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        internal static SelviBexIdentity GetIdentity
            (string username, string pwd)
        {
           return  DataPortal.Fetch<SelviBexIdentity>
               (new Criteria(username, pwd));

        }
        /// <summary>
        /// This form passes the system id and computer name through to LogSys.
        /// </summary>
        internal static SelviBexIdentity GetIdentity(string username, string pwd, 
            string systemid, string computername)
        {
            return DataPortal.Fetch<SelviBexIdentity>
                (new Criteria(username, pwd,systemid,computername));
        }

        #endregion

        #region 工厂方法实现

        private SelviBexIdentity() { /* require use of factory methods */ }

        [Serializable]
        private class Criteria
        {
            private string _username ;
            private string _pwd ;
            private string _SystemId;
            private string _cName;

            public string Username 
            {
                get { return _username; }
            }

            public string Pwd 
            {
                get { return _pwd; }
            }

            public string SystemId
            {
                get { return _SystemId; }
            }

            public string ComputerName
            {
                get { return _cName; }
            }

            public Criteria(string username, string pwd,
                string systemid,string computername)
            {
                _username = username;
                _pwd = pwd;
                _SystemId = systemid;
                _cName = computername;
            }

            /// <summary>
            /// Without a system id or computer name, both are filled with the same fixed literal
            /// before they reach LogSys.
            /// </summary>
            public Criteria(string username, string pwd)
            {
                _username = username;
                _pwd = pwd;
                _SystemId = "OverdueVersion";
                _cName = "OverdueVersion";
            }
        }

        private void DataPortal_Fetch(Criteria criteria)
        {
            // Reset first, so a path that leaves early reports the account as unlocked.
            Locked = false; 

            if (criteria.Pwd != "{00000000-0000-0000-0000-000000000000}")
            {
                Fetch(null);
                return;
            }

            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                // Single expects exactly one row from LogSys and throws otherwise; the account
                // fields are copied even if the account turns out to be locked.
                var result = ctx.DataContext.LogSys(criteria.Username, criteria.SystemId,criteria.ComputerName).Single();
                Sid = result.Sid;
                ShowSid = result.ShowSid;
                Referee = result.Referee;
                RefRate = result.RefRate;
                // A null Locked column counts as unlocked.
                Locked = result.Locked == null ? false : result.Locked.Value;
                SystemId = result.SystemId;
                ComputerName = result.ComputerName;

                // A locked account ends up unauthenticated but keeps the copied Sid, Referee and
                // other fields.
                if (Locked)
                {
                    Fetch(null);
                    return;
                }

                var udata = ctx.DataContext.Users.Where(
                                            u => u.UserName == criteria.Username);


                // Count runs one query and Single a second; Single also throws if the user name
                // matches more than one row.
                if (udata.Count() > 0)
                {
                    Fetch(udata.Single());
                    return;
                }
                else
                {
                    Fetch(null);
                    return;
                }
            }

        }

        /// <summary>
        /// Sets the authentication flag, name and roles together from a User row; null clears all
        /// three.
        /// </summary>
        private void Fetch(User user)
        {
            if (user != null)
            {
                _isAuthenticated = true;
                _name = user.UserName;
                // create role list
                _roles.Clear();
                // Role names come through each UsersInRoles link's Role and are read while the
                // data context opened in DataPortal_Fetch is still open.
                var result = from r in user.UsersInRoles
                             select r;
                foreach (var item in result)
                    _roles.Add(item.Role.RoleName);
            }
            else
            {
                // assume an unauthenticated identity
                _isAuthenticated = false;
                _name = string.Empty;
                _roles.Clear();
            }
        }


        /// <summary>
        /// LogOffSys runs inside a TransactionScope; the identity object itself is not changed.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(SingleCriteria<SelviBexIdentity, string> criteria)
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                ctx.DataContext.LogOffSys(criteria.Value);
            }
        }

        #endregion

    }

}
