using System;
using System.Data.SqlClient;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.Data;

namespace SelviBex.Library
{
    [Serializable()]
    public class BizRole : Csla.BusinessBase<BizRole>
    {
        #region 属性

        /// <summary>
        /// Registered under the name RoleName with the friendly name Name, which is the text
        /// validation messages use.
        /// </summary>
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(typeof(BizRole), new PropertyInfo<string>("RoleName", "Name"));

        public string RoleName
        {
            get { return GetProperty<string>(NameProperty); }
            set { SetProperty<string>(NameProperty, value); }
        }

        private static PropertyInfo<string> DesProperty = RegisterProperty<string>(typeof(BizRole), new PropertyInfo<string>("Description"));

        public string Description
        {
            get { return GetProperty<string>(DesProperty); }
            set { SetProperty<string>(DesProperty, value); }
        }


        #endregion

        #region 共享方法

        public static BizRole NewBizRole()
        {
            return Csla.DataPortal.Create<BizRole>();
        }

        public static BizRole GetBizRole(string name)
        {
            return Csla.DataPortal.Fetch<BizRole>(new Csla.SingleCriteria<BizRole, string>(name));
        }

        public static void DeleteBizRole(string name)
        {
            Csla.DataPortal.Delete(new Csla.SingleCriteria<BizRole, string>(name));
        }
        #endregion

        #region 构造函数

        private BizRole()
        { }

        #endregion

        #region 数据访问

        // The name of the row this object was fetched from or inserted as.
        private string mRowName;

        /// <summary>
        /// RunLocal keeps creation on the caller's side, because only defaults are set and no
        /// database is touched.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            // The name starts empty, so CheckRules marks the new object invalid under
            // StringRequired until a name is set. CSLA refuses to save an invalid object.
            LoadProperty<string>(NameProperty, string.Empty);
            ValidationRules.CheckRules();
        }

        private void DataPortal_Fetch(Csla.SingleCriteria<BizRole, string> criteria)
        {
            using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
            {
                // Single throws when no role, or more than one role, has this name.
                var role = ctx.DataContext.Roles.Single(p => p.RoleName == criteria.Value);
                LoadProperty<string>(BizRole.NameProperty, role.RoleName);
                mRowName = role.RoleName;
                LoadProperty<string>(BizRole.DesProperty, role.Description);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
            {
                DalLinq.Role role = new DalLinq.Role();
                role.RoleName = ReadProperty<string>(NameProperty);                          //这里的field是数据库中数据表的field名称
                role.Description = ReadProperty<string>(DesProperty);    //而ReadProperty<TProperty>中的参数是我们自己定义的业务对象属性名称
                ctx.DataContext.Roles.InsertOnSubmit(role);
                ctx.DataContext.SubmitChanges();
                mRowName = role.RoleName;
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // Deletes by the name of the fetched or inserted row, not a name changed since, through
            // the same path as the static DeleteBizRole.
            DataPortal_Delete(new Csla.SingleCriteria<BizRole, string>(mRowName));
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(Csla.SingleCriteria<BizRole, string> criteria)
        {
            using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
            {
                // First throws when no role has the name. If several share it, only the first is
                // deleted.
                var role = ctx.DataContext.Roles.First(c => c.RoleName == criteria.Value);
                ctx.DataContext.Roles.DeleteOnSubmit(role);
                ctx.DataContext.SubmitChanges();
            }
        }



        #endregion

        #region Exists（存在查询）
        /// <summary>
        /// True when at least one role has exactly this name. The query runs through the data
        /// portal.
        /// </summary>
        public static bool Exists(string name)
        {
            return BizRole.ExistsCommand.Exists(name);
        }

        [Serializable()]
        private class ExistsCommand : Csla.CommandBase
        {

            private string _name;
            private bool _exists;

            public bool BizRoleExists
            {
                get { return _exists; }
            }

            public static bool Exists(string name)
            {
                BizRole.ExistsCommand cmd = null;
                // The result is read from the executed copy that the portal returns, not from the
                // instance passed in.
                cmd = Csla.DataPortal.Execute<BizRole.ExistsCommand>(new BizRole.ExistsCommand(name));
                return cmd.BizRoleExists;
            }

            private ExistsCommand(string name)
            {
                _name = name;
            }
            protected override void DataPortal_Execute()
            {

                using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
                {
                    _exists = ctx.DataContext.Roles.Where(p => p.RoleName == _name).Count() > 0;
                }

            }
        }

        #endregion

        #region 验证规则
        protected override void AddBusinessRules()
        {
            // The name is required and at most 128 characters. Description has no rule.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs(NameProperty));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs(NameProperty, 128));
        }
        #endregion

        #region 授权规则

        protected override void AddAuthorizationRules()
        {
        }

        protected static void AddObjectAuthorizationRules()
        {
            // Only the Administrator role may create, edit or delete roles.
            Csla.Security.AuthorizationRules.AllowCreate(typeof(BizRole), SelviBex.Library.SystemRole.Administrator.ToString());
            Csla.Security.AuthorizationRules.AllowEdit(typeof(BizRole), SelviBex.Library.SystemRole.Administrator.ToString());
            Csla.Security.AuthorizationRules.AllowDelete(typeof(BizRole), SelviBex.Library.SystemRole.Administrator.ToString());
        }
        #endregion
    }
}
