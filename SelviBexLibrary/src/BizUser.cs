/*
 * Defines a CSLA editable business object for one row of the Users table, read and written through
 * the LINQ to SQL data context named "SelviBex". The static factory methods send calls through the
 * data portal to the DataPortal_Create, Fetch and Delete hooks, and the inherited Save leads to
 * Insert, Update or DeleteSelf. The name field mRowName holds the row name captured by Fetch or
 * Insert, and Update and DeleteSelf use it to find that row again. The role list loads lazily on
 * first read, and a nested command checks whether a name exists without loading the object.
 */
using System;
using Csla;
using Csla.Core;
using Csla.Data;
using Csla.Validation;
using SelviBex.DalLinq;
using System.Linq;

namespace SelviBex.Library
{
    /// <summary>
    /// The data portal may move the object between client and server by serializing it, so the
    /// attribute is required for remote saves and fetches.
    /// </summary>
    [Serializable]
    public class BizUser : BusinessBase<BizUser>
    {
        #region Business Methods

        //用户名
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(typeof(BizUser), new PropertyInfo<string>("UserName", "Name"));
        public string UserName
        {
            // GetProperty checks read authorization before it returns the value held in the field
            // manager.
            get { return GetProperty<string>(NameProperty); }
            // SetProperty checks write authorization, marks the object dirty and reruns the rules
            // bound to this property, here the required and 128-character checks from
            // AddBusinessRules.
            set { SetProperty<string>(NameProperty, value); }
        }
        //用户所有者Sid
        private static PropertyInfo<int> OwnerSidProperty = RegisterProperty<int>(typeof(BizUser), new PropertyInfo<int>("Sid"));
        public int OwnerSid
        {
            get { return GetProperty<int>(OwnerSidProperty); }
            set { SetProperty<int>(OwnerSidProperty, value); }
        }
        //是否显示Sid
        private static PropertyInfo<bool> ShowSidProperty = RegisterProperty<bool>(typeof(BizUser), new PropertyInfo<bool>("Show Sid"));
        public bool ShowSid
        {
            get { return GetProperty<bool>(ShowSidProperty); }
            set { SetProperty<bool>(ShowSidProperty, value); }
        }
        //用户创建日期
        private static PropertyInfo<SmartDate> CreateDateProperty = RegisterProperty<SmartDate>(typeof(BizUser), new PropertyInfo<SmartDate>("Create Date"));
        /// <summary>
        /// A SmartDate can hold an empty date as well as a real one, so an unset date is a distinct
        /// state rather than a default DateTime.
        /// </summary>
        public SmartDate CreateDate
        {
            get { return GetProperty<SmartDate>(CreateDateProperty); }
            set { SetProperty<SmartDate>(CreateDateProperty, value); }
        }
        //用户到期日期
        private static PropertyInfo<SmartDate> ExpiredDateProperty = RegisterProperty<SmartDate>(typeof(BizUser), new PropertyInfo<SmartDate>("Expired Date"));
        /// <summary>
        /// Only the Administrator role may write this property, per AddAuthorizationRules, so the
        /// setter is refused for other users, while LoadProperty in Fetch still fills it.
        /// </summary>
        public SmartDate ExpiredDate
        {
            get { return GetProperty<SmartDate>(ExpiredDateProperty); }
            set { SetProperty<SmartDate>(ExpiredDateProperty, value); }
        }
        //用户最后活动日期
        private static PropertyInfo<SmartDate> LastActiveDateProperty = RegisterProperty<SmartDate>(typeof(BizUser), new PropertyInfo<SmartDate>("LastActivity Date"));
        public SmartDate LastActiveDate
        {
            get { return GetProperty<SmartDate>(LastActiveDateProperty); }
            set { SetProperty<SmartDate>(LastActiveDateProperty, value); }
        }
        //用户邀请人（注册用户）
        private static PropertyInfo<string> RefereeProperty = RegisterProperty<string>(typeof(BizUser), new PropertyInfo<string>("Referee"));
        public string Referee
        {
            get { return GetProperty<string>(RefereeProperty); }
            set { SetProperty<string>(RefereeProperty, value); }
        }
        //推广提成
        private static PropertyInfo<decimal> RefRateProperty = RegisterProperty<decimal>(typeof(BizUser), new PropertyInfo<decimal>("RefRate"));
        /// <summary>
        /// Write access here is limited to Administrator by AddAuthorizationRules, and LoadProperty
        /// in Fetch bypasses that check.
        /// </summary>
        public decimal RefRate
        {
            get { return GetProperty<decimal>(RefRateProperty); }
            set { SetProperty<decimal>(RefRateProperty, value); }
        }
        //系统消息是否阅读
        private static PropertyInfo<bool> IsReadProperty = RegisterProperty<bool>(typeof(BizUser), new PropertyInfo<bool>("IsRead"));
        public bool IsRead
        {
            get { return GetProperty<bool>(IsReadProperty); }
            set { SetProperty<bool>(IsReadProperty, value); }
        }
        //系统消息
        private static PropertyInfo<string> SysMsgProperty = RegisterProperty<string>(typeof(BizUser), new PropertyInfo<string>("SysMsgProperty"));
        public string SysMsg
        {
            get { return GetProperty<string>(SysMsgProperty); }
            set { SetProperty<string>(SysMsgProperty, value); }
        }
        //用户消息
        private static PropertyInfo<string> UserMsgProperty = RegisterProperty<string>(typeof(BizUser), new PropertyInfo<string>("UserMsgProperty"));
        public string UserMsg
        {
            get { return GetProperty<string>(UserMsgProperty); }
            set { SetProperty<string>(UserMsgProperty, value); }
        }
        //备注
        private static PropertyInfo<string> CommentProperty = RegisterProperty<string>(typeof(BizUser), new PropertyInfo<string>("Comment"));
        public string Comment
        {
            get { return GetProperty<string>(CommentProperty); }
            set { SetProperty<string>(CommentProperty, value); }
        }

        //支付日期
        private static PropertyInfo<SmartDate> PayDateProperty = RegisterProperty<SmartDate>(typeof(BizUser), new PropertyInfo<SmartDate>("Pay Date"));
        public SmartDate PayDate
        {
            get { return GetProperty<SmartDate>(PayDateProperty); }
            set { SetProperty<SmartDate>(PayDateProperty, value); }
        }
        //支付推荐人
        private static PropertyInfo<int> PayRefProperty = RegisterProperty<int>(typeof(BizUser), new PropertyInfo<int>("Pay Referee"));
        public int PayRef
        {
            get { return GetProperty<int>(PayRefProperty); }
            set { SetProperty<int>(PayRefProperty, value); }
        }

        private static PropertyInfo<BizReadOnlyUserRoleList> RolesProperty = RegisterProperty<BizReadOnlyUserRoleList>(typeof(BizUser), new PropertyInfo<BizReadOnlyUserRoleList>("Roles"));
        /// <summary>
        /// Gets the business BizUser Roles read only list.
        /// </summary>
        public BizReadOnlyUserRoleList Roles
        {
            get
            {
                // The list is loaded only when the field does not exist yet, using the current
                // name read without an authorization check. After that it is reused. For example,
                // if a user fetched as "alice" reads Roles and is then renamed "bob", Roles still
                // returns the roles of alice.
                if (!FieldManager.FieldExists(RolesProperty))
                    SetProperty<BizReadOnlyUserRoleList>(RolesProperty, BizReadOnlyUserRoleList.GetUserRoles(ReadProperty<string>(NameProperty)));
                return GetProperty<BizReadOnlyUserRoleList>(RolesProperty);
            }
        }
        #endregion

        #region Object Authorization
        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
            // The base call runs first, so any rules the base class registers are kept alongside
            // these.
            base.AddAuthorizationRules();
            // Only write rules are set, so reads of these properties stay open to every role.
            AuthorizationRules.AllowWrite(ExpiredDateProperty, SystemRole.Administrator.ToString());
            AuthorizationRules.AllowWrite(RefRateProperty, SystemRole.Administrator.ToString());
            AuthorizationRules.AllowWrite(RefRateProperty, SystemRole.Administrator.ToString());
        }

        /// <summary>
        /// Adds the object authorization rules. Administrators can create, edit and delete;
        /// the server role can edit. In the data portal any changes to a business object
        /// will be validated based on the user's roles.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // These rules are per type, not per instance. Administrators get create, edit and
            // delete; the Server role gets edit only, so a Server-role save of a new or deleted
            // object is refused.
            Csla.Security.AuthorizationRules.AllowCreate(typeof(BizUser), SystemRole.Administrator.ToString());
            Csla.Security.AuthorizationRules.AllowEdit(typeof(BizUser), SystemRole.Administrator.ToString());
            Csla.Security.AuthorizationRules.AllowDelete(typeof(BizUser), SystemRole.Administrator.ToString());
            Csla.Security.AuthorizationRules.AllowEdit(typeof(BizUser), SystemRole.Server.ToString());
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Because of RunLocal on DataPortal_Create, this builds the object on the client with no
        /// database call, and the result is marked new, so its first Save inserts.
        /// </summary>
        public static BizUser NewBizUser()
        {
            return DataPortal.Create<BizUser>();
        }

        /// <summary>
        /// Fetch uses Single, so this throws when no row, or more than one row, has exactly this
        /// name.
        /// </summary>
        public static BizUser GetBizUser(string name)
        {
            return DataPortal.Fetch<BizUser>(new SingleCriteria<BizUser, string>(name));
        }

        /// <summary>
        /// This deletes by name without loading the object first. The query uses First, so it
        /// throws if no row matches.
        /// </summary>
        public static void DeleteBizUser(string name)
        {
            DataPortal.Delete(new SingleCriteria<BizUser, string>(name));
        }
        
        /// <summary>
        /// The data portal creates instances by reflection, so callers must use NewBizUser or
        /// GetBizUser instead.
        /// </summary>
        private BizUser()
        { /* require use of factory methods */ }

        #endregion

        #region DataPortal hooks
        
        // The name of the row this object was fetched from or inserted as; update and delete
        // go to that row even when UserName has been changed since.
        private string mRowName;

        /// <summary>
        /// Creation touches no database, so RunLocal keeps it on the calling side and avoids a
        /// round trip to the server.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            // The name starts empty, so the immediate CheckRules call breaks StringRequired.
            // IsValid stays false and Save is refused until a name is assigned.
            LoadProperty(NameProperty, string.Empty);
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// LoadProperty fills fields without authorization checks, without marking the object dirty
        /// and without running rules, so the fetched object starts clean. Roles are not loaded
        /// here.
        /// </summary>
        private void DataPortal_Fetch(SingleCriteria<BizUser, string> criteria)
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                var data =
                  (from p in ctx.DataContext.Users
                   where p.UserName == criteria.Value
                   select p).Single();
                LoadProperty(NameProperty, data.UserName);
                // This records which row was read, so Update and DeleteSelf later find it by this
                // name even if UserName is edited.
                mRowName = data.UserName;
                LoadProperty(OwnerSidProperty, data.Sid);
                LoadProperty(ShowSidProperty, data.ShowSid);
                LoadProperty(LastActiveDateProperty, data.LastActiveDate);
                LoadProperty(CreateDateProperty, data.CreateDate);
                LoadProperty(ExpiredDateProperty, data.ExpiredDate);
                LoadProperty(PayDateProperty, data.PayDate);
                LoadProperty(RefereeProperty, data.Referee);
                LoadProperty(IsReadProperty, data.IsRead);
                LoadProperty(SysMsgProperty, data.SysMsg);
                LoadProperty(UserMsgProperty, data.UserMsg);
                LoadProperty(CommentProperty, data.Comment);
                LoadProperty(RefRateProperty, data.RefRate);
                LoadProperty(PayRefProperty, data.PayRef);
            }
        }

        /// <summary>
        /// The TransactionScope attribute wraps the method in a System.Transactions scope, so a
        /// failing SubmitChanges rolls back instead of leaving a partial insert.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                var data = new SelviBex.DalLinq.User();
                // Every property, including the name, is copied onto a new entity, and
                // InsertOnSubmit queues it for the insert.
                data.UserName = ReadProperty<string>(NameProperty);
                data.Sid = ReadProperty<int>(OwnerSidProperty);
                data.ShowSid = ReadProperty<bool>(ShowSidProperty);
                data.Referee = ReadProperty<string>(RefereeProperty);
                data.LastActiveDate = ReadProperty<SmartDate>(LastActiveDateProperty);
                data.ExpiredDate = ReadProperty<SmartDate>(ExpiredDateProperty);
                data.CreateDate = ReadProperty<SmartDate>(CreateDateProperty);
                data.PayDate = ReadProperty<SmartDate>(PayDateProperty);
                data.IsRead = ReadProperty<bool>(IsReadProperty);
                data.UserMsg = ReadProperty<string>(UserMsgProperty);
                data.SysMsg = ReadProperty<string>(SysMsgProperty);
                data.Comment = ReadProperty<string>(CommentProperty);
                data.RefRate = ReadProperty<decimal>(RefRateProperty);
                data.PayRef = ReadProperty<int>(PayRefProperty);
                ctx.DataContext.Users.InsertOnSubmit(data);
                ctx.DataContext.SubmitChanges();
                // This is set only after SubmitChanges succeeds, so a failed insert leaves no row
                // name behind for later updates or deletes.
                mRowName = data.UserName;
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                // The row is found by the stored row name, not the current UserName, and Single
                // throws if that row is gone. UserName is not copied below, so the row keeps the
                // name it was fetched or inserted under.
                var data = ctx.DataContext.Users.Single(p => p.UserName == mRowName);
                data.Sid = ReadProperty<int>(OwnerSidProperty);
                data.ShowSid = ReadProperty<bool>(ShowSidProperty);
                data.Referee = ReadProperty<string>(RefereeProperty);
                data.LastActiveDate = ReadProperty<SmartDate>(LastActiveDateProperty);
                data.ExpiredDate = ReadProperty<SmartDate>(ExpiredDateProperty);
                data.CreateDate = ReadProperty<SmartDate>(CreateDateProperty);
                data.PayDate = ReadProperty<SmartDate>(PayDateProperty);
                data.IsRead = ReadProperty<bool>(IsReadProperty);
                data.UserMsg = ReadProperty<string>(UserMsgProperty);
                data.SysMsg = ReadProperty<string>(SysMsgProperty);
                data.Comment = ReadProperty<string>(CommentProperty);
                data.RefRate = ReadProperty<decimal>(RefRateProperty);
                data.PayRef = ReadProperty<int>(PayRefProperty);
                // SubmitChanges writes only the columns LINQ to SQL tracked as changed on the
                // loaded entity.
                ctx.DataContext.SubmitChanges();
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // DeleteSelf reuses the criteria delete with the name of the fetched or inserted row,
            // not a name changed since.
            DataPortal_Delete(new SingleCriteria<BizUser, string>(mRowName));
        }

        /// <summary>
        /// DeleteSelf also calls this method directly, so both delete paths share one query and one
        /// transaction setting.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(SingleCriteria<BizUser, string> criteria)
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                // First takes the first row with this exact name and throws if there is none.
                var data = (from c in ctx.DataContext.Users
                            where c.UserName == criteria.Value
                            select c).First();
                ctx.DataContext.Users.DeleteOnSubmit(data);
                ctx.DataContext.SubmitChanges();
            }
        }

        #endregion

        #region Exists

        /// <summary>
        /// This returns true when at least one row has exactly this name, by running ExistsCommand
        /// through the data portal rather than fetching a full BizUser.
        /// </summary>
        public static bool Exists(string name)
        {
            return ExistsCommand.Exists(name);
        }

        /// <summary>
        /// The name is set on the calling side, the command travels through the data portal, and
        /// _exists is filled by DataPortal_Execute. It must be serializable so it can make that
        /// trip.
        /// </summary>
        [Serializable]
        private class ExistsCommand : CommandBase
        {
            private string _name;
            private bool _exists;

            public bool BizUserExists
            {
                get { return _exists; }
            }

            public static bool Exists(string name)
            {
                ExistsCommand result = null;
                // Execute can return a different instance after the serialization round trip, so
                // the answer is read from the returned object and not from the one passed in.
                result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(name));

                return result.BizUserExists;
            }

            private ExistsCommand(string name)
            { _name = name; }

            /// <summary>
            /// This runs where the data portal executes, which may be the server, and fills _exists
            /// from the database.
            /// </summary>
            protected override void DataPortal_Execute()
            {
                using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
                {
                    // The database counts the rows matching the name, so this is true for one or
                    // more matches and false for none.
                    _exists = (from p in ctx.DataContext.Users
                               where p.UserName == _name
                               select p).Count() > 0;
                }
            }
        }
        #endregion

        #region Validation Rules

        /// <summary>
        /// Add business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // StringRequired fails for a null or empty name, which is the state DataPortal_Create
            // leaves behind.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs(NameProperty));
            // A name longer than 128 characters breaks this rule; for example, 129 characters
            // makes IsValid false and blocks Save.
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs(NameProperty, 128));
        }
        #endregion

    }

}
