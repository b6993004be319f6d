using System;
using System.Linq;
using System.Linq.Expressions;
using Csla;
using Csla.Data;
using System.Xml.Linq;
using System.Data.Linq;

using SelviBex.DalLinq;

#if !SILVERLIGHT
using System.Reflection;
#endif


namespace SelviBex.Library
{
    public enum ShareLevel
    {
        None = 0x00,
        RunOnly = 0x01,
        RunAndView = 0x03,
        RunAndViewAndEdit = 0x07,
    }

    public enum SystemRole
    {
        Administrator,
        Server,
        Local,
        Trial
    }

    public enum SystemUser
    {
        Admin
    }

    public enum MessageType
    {
        System,
        User,
        Pay,
    }

    public enum Configs
    {
        LastVersion,
        Paypal,
        CreditCard,
        RegNow,
        Price,
        Contact,
        Discount,
        Rewards,
    }

    #region IsFormalUserCommand

    [Serializable]
    public class IsFormalUserCommand : CommandBase
    {
        //out
        public short? Ret { get; set; }

        string UserName { get; set; }

        public IsFormalUserCommand ExecuteServerCode()
        {
          if (!ApplicationContext.User.Identity.IsAuthenticated) return null;
        
          return DataPortal.Execute<IsFormalUserCommand>(this);
        }

        protected override void DataPortal_Execute()
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                Ret = ctx.DataContext.IsFormalUser(UserName).Single().Ret;
            }   
        }
      
        public IsFormalUserCommand(string username)
        {
            UserName = username;
        }
    }

    #endregion

    #region BizUserRole

    [Serializable]
    public class BizUserRole : BusinessBase<BizUserRole>
    {
        #region Properties

        private static PropertyInfo<string> UserNameProperty = RegisterProperty<string>(typeof(BizUserRole), new PropertyInfo<string>("UserName"));
        public string UserName
        {
            get { return GetProperty<string>(UserNameProperty); }
            set { SetProperty(UserNameProperty, value); }
        }

        private static PropertyInfo<string> RoleNameProperty = RegisterProperty<string>(typeof(BizUserRole), new PropertyInfo<string>("RoleName"));
        public string RoleName
        {
            get { return GetProperty<string>(RoleNameProperty); }
            set { SetProperty(RoleNameProperty, value); }
        } 

        #endregion

        #region Factory Methods      

        /// <summary>
        /// 删除userrole
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="roleName"></param>
        public static void DelUserRole(string userName, string roleName)
        {
            DataPortal.Delete<BizUserRole>(new Criteria(userName, roleName));
        }

        /// <summary>
        /// 创建一个新的UserRole
        /// </summary>
        /// <param name="userName">用户名字</param>
        /// <param name="roleName">角色名字</param>
        public static BizUserRole AddUserRole(string userName, string roleName)
        {
            return DataPortal.Create<BizUserRole>(new Criteria(userName, roleName));
        }

        #endregion

        #region Constructor

        BizUserRole()
        { /* Require use of factory methods */ }

        #endregion

        #region Data Access

        [Serializable]
        protected class Criteria
        {
            private string mUserName;
            public string UserName
            {
                get { return mUserName; }
            }

            private string mRoleName;
            public string RoleName
            {
                get { return mRoleName; }
            }

            internal Criteria(string userName, string roleName)
            {
                mUserName = userName;
                mRoleName = roleName;
            }
        }

        [RunLocal]
        protected void DataPortal_Create(Criteria criteria)
        {
            LoadProperty(UserNameProperty, criteria.UserName);
            LoadProperty(RoleNameProperty, criteria.RoleName);         
        }

        #endregion

        #region  Data Access - Insert

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        { 
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                UsersInRole userInRole = new UsersInRole();

				userInRole.UserName = ReadProperty(UserNameProperty);
				userInRole.RoleName = ReadProperty(RoleNameProperty);

                ctx.DataContext.UsersInRoles.InsertOnSubmit(userInRole);
                ctx.DataContext.SubmitChanges();
            }
        }

        #endregion

        #region Data Access - Delete

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(Criteria criteria)
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                var userInRole = ctx.DataContext.UsersInRoles.First(p => p.UserName == criteria.UserName && p.RoleName == criteria.RoleName);

                ctx.DataContext.UsersInRoles.DeleteOnSubmit(userInRole);
                ctx.DataContext.SubmitChanges();
            }
        }
        #endregion

        #region Authorization Rules

        protected override void AddAuthorizationRules()
        {
           
        }

        protected static void AddObjectAuthorizationRules()
        {
            Csla.Security.AuthorizationRules.AllowCreate(typeof(BizUserRole), SystemRole.Server.ToString());
            Csla.Security.AuthorizationRules.AllowEdit(typeof(BizUserRole), SystemRole.Server.ToString());
            Csla.Security.AuthorizationRules.AllowDelete(typeof(BizUserRole), SystemRole.Server.ToString());
        }

        #endregion
    }

    #endregion

    #region BizTemplate

	[Serializable]
	public class BizTemplate : BusinessBase<BizTemplate>
	{
        #region Properties

        private static PropertyInfo<bool> IsLinkProperty = RegisterProperty<bool>(typeof(BizTemplate), new PropertyInfo<bool>("IsLink"));
        public bool IsLink
        {
            get { return GetProperty(IsLinkProperty); }
            set { SetProperty(IsLinkProperty, value); }
        }

        private static PropertyInfo<Guid> IdProperty = RegisterProperty<Guid>(typeof(BizTemplate), new PropertyInfo<Guid>("Id"));
        public Guid Id    
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        private static PropertyInfo<string> DesProperty = RegisterProperty<string>(typeof(BizTemplate), new PropertyInfo<string>("Description"));
        public string Description 
        {
            get { return GetProperty(DesProperty); }
            set { SetProperty(DesProperty, value); }
        }

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(typeof(BizTemplate), new PropertyInfo<string>("Name"));
        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        private static PropertyInfo<string> ContentsProperty = RegisterProperty<string>(typeof(BizTemplate), new PropertyInfo<string>("Contents"));
        public string Contents
        {
            get { return GetProperty(ContentsProperty); }
            set { SetProperty(ContentsProperty, value); }
        }

        private static PropertyInfo<string> UserNameProperty = RegisterProperty<string>(typeof(BizTemplate), new PropertyInfo<string>("UserName"));
        public string UserName
        {
            get { return GetProperty(UserNameProperty); }
            set { SetProperty(UserNameProperty, value); }
        }

        private static PropertyInfo<string> OwnerProperty = RegisterProperty<string>(typeof(BizTemplate), new PropertyInfo<string>("Owner"));
        public string OwnerName
        {
            get { return GetProperty(OwnerProperty); }
            set { SetProperty(OwnerProperty, value); }
        }

        private static PropertyInfo<string> OwnerSidProperty = RegisterProperty<string>(typeof(BizTemplate), new PropertyInfo<string>("Sid"));
        public string OwnerSid
        {
            get { return GetProperty(OwnerSidProperty); }
            set { SetProperty(OwnerSidProperty, value); }
        }

        private static PropertyInfo<int> GradeProperty = RegisterProperty<int>(typeof(BizTemplate), new PropertyInfo<int>("Grade"));
        public int Grade
        {
            get { return GetProperty(GradeProperty); }
            set { SetProperty(GradeProperty, value); }
        }

        private static PropertyInfo<short> ShareLevelProperty = RegisterProperty<short>(typeof(BizTemplate), new PropertyInfo<short>("ShareLevel"));
        public short ShareLevel
        {
            get { return GetProperty(ShareLevelProperty); }
            set { SetProperty(ShareLevelProperty, value); }
        }

        private static PropertyInfo<SmartDate> CreateDateProperty = RegisterProperty<SmartDate>(typeof(BizTemplate), new PropertyInfo<SmartDate>("CreateDate"));
        public SmartDate CreateDate
        {
            get { return GetProperty(CreateDateProperty); }
            set { SetProperty(CreateDateProperty, value); }
        }

        private static PropertyInfo<SmartDate> LastModifiedDateProperty = RegisterProperty<SmartDate>(typeof(BizTemplate), new PropertyInfo<SmartDate>("LastModifiedDate"));
        public SmartDate LastModifiedDate
        {
            get { return GetProperty(LastModifiedDateProperty); }
            set { SetProperty(LastModifiedDateProperty, value); }
        }
        #endregion

        #region Factory Methods

        public static BizTemplate NewBizTemplate()
        {
            return DataPortal.Create<BizTemplate>();
        }

        public static BizTemplate NewBizTemplate(String username, Guid id, bool islink)
        {
            return DataPortal.Create<BizTemplate>(new Criteria(username, id,islink));
        }

        public static BizTemplate NewBizTemplate(bool isLink, string username, Guid id, string name, string desc, string contents, string owner, string ownersid, short sharelevel, int grade, SmartDate cdate, SmartDate ldate)
        {
            return DataPortal.Fetch<BizTemplate>(new TCriteria(isLink, username, id, name, desc, contents, owner, ownersid, sharelevel, grade, cdate, ldate));
        }
        /// <summary>
        /// 取得一个template，可以是link
        /// </summary>
        /// <param name="username">访问者的名字</param>
        /// <param name="id">template的id</param>
        /// <param name="IsLink">是否获取link</param>
        /// <returns></returns>
        public static BizTemplate GetBizTemplate(string username, Guid id, bool IsLink)
        {
            return DataPortal.Fetch<BizTemplate>(new Criteria(username, id,IsLink));
        }


        public static void DeleteBizTemplate(string username, Guid id, bool islink, string ownername)
        {
            DataPortal.Delete(new DCriteria(username,id,islink,ownername));
        }
        /// <summary>
        /// 把一个template clone成link
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        public static BizTemplate CloneNewLinkTemplate(BizTemplate bt)
        {
            DateTime now = DateTime.Now;
            var btNew = DataPortal.Create<BizTemplate>(new Criteria(ApplicationContext.User.Identity.Name, bt.Id, true));
            //替换
            btNew.Name = bt.Name;
            btNew.Description = bt.Description;
            btNew.Contents = bt.Contents;       
            btNew.ShareLevel = bt.ShareLevel;
            btNew.Grade = bt.Grade;
            btNew.OwnerName = bt.OwnerName;
            btNew.OwnerSid = bt.OwnerSid;

            btNew.CreateDate = new SmartDate(now);
            btNew.LastModifiedDate = new SmartDate(now);
            
            return btNew;
        }

        #endregion

        #region Constructor

        BizTemplate()
        { 
            /* Require use of factory methods */ 
        }

        #endregion

        #region Data Access

		[Serializable]
        protected class DCriteria
		{
            private string mOwnerName;
            public string OwnerName
            {
                get { return mOwnerName; }
                set { mOwnerName = value; }
            }

            private string mUserName;
            public string UserName
            {
                get { return mUserName; }
                set { mUserName = value; }
            }

            private Guid mId;
            public Guid Id
            {
                get { return mId; }
                set { mId = value; }
            }

            private bool mIsLink;
            public bool IsLink 
            {
                get { return mIsLink; }
                set { mIsLink = value; }
            }

            public DCriteria(string username, Guid id, bool islink,string ownername)
            {
                mUserName = username;
                mId = id;
                mIsLink = islink;
                mOwnerName = ownername;
            }
		}
 
		[Serializable]
        protected class Criteria
		{
            private string mUserName;
            public string UserName
			{
                get { return mUserName; }
                set { mUserName = value; }
			}
            private Guid mId;
            public Guid Id
			{
                get { return mId; }
                set { mId = value; }
			}
            private bool mIsLink;
            public bool IsLink 
            {
                get { return mIsLink; }
                set { mIsLink = value; }
            }

            public Criteria( string username, Guid id, bool islink)
			{
                mUserName = username;
                mId = id;
                mIsLink = islink;
			}
		}

        [Serializable]
        protected class TCriteria
        {
            public bool IsLink { get; set; }
            public string UserName { get; set; }
            public Guid Id { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public string Contents { get; set; }
            public string Owner { get; set; }
            public string OwnerSid { get; set; }
            public short ShareLevel { get; set; }
            public int Grade { get; set; }
            public SmartDate CreateDate { get; set; }
            public SmartDate LastModifiedDate { get; set; }

            public TCriteria(bool islink, string username, Guid id, string name, string desc, string contents, string owner, string ownersid, short sharelevel, int grade, SmartDate cdate, SmartDate ldate)
            {
                IsLink = islink;
                UserName = username;
                Id = id;
                Name = name;
                Description = desc;
                Contents = contents;
                Owner = owner;
                OwnerSid = ownersid;
                ShareLevel = sharelevel;
                Grade = grade;
                CreateDate = cdate;
                LastModifiedDate = ldate;
            }
        }

        [RunLocal]
        protected override void DataPortal_Create()
        {
            LoadProperty(IdProperty, Guid.NewGuid());
        }

        [RunLocal]
        protected void DataPortal_Create(Criteria criteria)
        {
            LoadProperty(IdProperty, criteria.Id);
            LoadProperty(UserNameProperty, criteria.UserName);
            LoadProperty(IsLinkProperty, criteria.IsLink);            
        }

        #endregion

        #region  Data Access - Fetch

        [RunLocal]
        private void DataPortal_Fetch(TCriteria criteria)
        {
            LoadProperty(IsLinkProperty, criteria.IsLink);  
            LoadProperty(IdProperty, criteria.Id);
            LoadProperty(NameProperty, criteria.Name);
            LoadProperty(DesProperty, criteria.Description);
            LoadProperty(ContentsProperty, criteria.Contents);
            LoadProperty(UserNameProperty, criteria.UserName);
            LoadProperty(OwnerProperty, criteria.Owner);
            LoadProperty(OwnerSidProperty, criteria.OwnerSid);
            LoadProperty(ShareLevelProperty, criteria.ShareLevel);
            LoadProperty(GradeProperty, criteria.Grade);
            LoadProperty(CreateDateProperty, criteria.CreateDate);
            LoadProperty(LastModifiedDateProperty, criteria.LastModifiedDate);
        }

        private void DataPortal_Fetch(Criteria criteria)
        {
            LoadProperty(IsLinkProperty, criteria.IsLink);  
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                //LinkTemplate
                if (criteria.IsLink)
                {
                    var r = ctx.DataContext.GetMyLinkTemplate(criteria.Id, criteria.UserName);
                    foreach (var t in r)
                    {
                        LoadProperty(IdProperty, t.TemplateId);
                        LoadProperty(NameProperty, t.Name);
                        LoadProperty(DesProperty, t.Description);
                        LoadProperty(ContentsProperty, t.Contents.Value);
                        LoadProperty(UserNameProperty, t.UserName);
                        LoadProperty(OwnerProperty, t.OwnerName);
                        LoadProperty(OwnerSidProperty, t.OwnerShowSid?t.OwnerSid.ToString():t.OwnerName);
                        LoadProperty(ShareLevelProperty, t.ShareLevel);
                        LoadProperty(GradeProperty, t.Grade);
                        LoadProperty(CreateDateProperty, t.CreateDate);
                        LoadProperty(LastModifiedDateProperty, t.LastModifiedDate);
                        break;
                    }
                }
                //自己的
                else
                {
                    var r = ctx.DataContext.GetMyTemplate(criteria.Id, criteria.UserName);
                    foreach (var t in r)
                    {
                        LoadProperty(IdProperty, t.TemplateId);
                        LoadProperty(NameProperty, t.Name);
                        LoadProperty(DesProperty, t.Description);
                        LoadProperty(ContentsProperty, t.Contents.Value);
                        LoadProperty(UserNameProperty, t.UserName);
                        LoadProperty(OwnerProperty, t.UserName);
                        LoadProperty(OwnerSidProperty, t.ShowSid?t.Sid.ToString():t.UserName);
                        LoadProperty(ShareLevelProperty, t.ShareLevel);
                        LoadProperty(GradeProperty, t.Grade);
                        LoadProperty(CreateDateProperty, t.CreateDate);
                        LoadProperty(LastModifiedDateProperty, t.LastModifiedDate);
                        break;
                    }
                }
            }
        }
        #endregion

        #region  Data Access - Insert

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                if (ReadProperty(IsLinkProperty))
                {
                    LinkTemplate link = new LinkTemplate();

                    link.TemplateId = ReadProperty(IdProperty);
                    link.Contents = new XElement("T", ReadProperty(ContentsProperty));
                    link.UserName = ReadProperty(UserNameProperty);
                    link.OwnerName = ReadProperty(OwnerProperty);
                    link.CreateDate = ReadProperty(CreateDateProperty);
                    link.LastModifiedDate = ReadProperty(LastModifiedDateProperty);

                    ctx.DataContext.LinkTemplates.InsertOnSubmit(link);
                    ctx.DataContext.SubmitChanges();
                }
                else
                {
                    Template template = new Template();

                    template.TemplateId = ReadProperty(IdProperty);
                    template.Name = ReadProperty(NameProperty);
                    template.Description = ReadProperty(DesProperty);
                    template.Contents = new XElement("T", ReadProperty(ContentsProperty));
                    template.UserName = ReadProperty(UserNameProperty);
                    template.ShareLevel = ReadProperty(ShareLevelProperty);
                    template.Grade = ReadProperty(GradeProperty);
                    template.CreateDate = ReadProperty(CreateDateProperty);
                    template.LastModifiedDate = ReadProperty(LastModifiedDateProperty);

                    ctx.DataContext.Templates.InsertOnSubmit(template);
                    ctx.DataContext.SubmitChanges();
                }
            }
        }

        #endregion

        #region  Data Access - Update

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                if (ReadProperty(IsLinkProperty))
                {
                    var link = ctx.DataContext.LinkTemplates.Single(p => p.TemplateId == ReadProperty(IdProperty) && p.UserName == ReadProperty(UserNameProperty));

                    link.Contents = new XElement("T", ReadProperty(ContentsProperty));
                    link.OwnerName = ReadProperty(OwnerProperty);
                    link.CreateDate = ReadProperty(CreateDateProperty);
                    link.LastModifiedDate = ReadProperty(LastModifiedDateProperty);
                }
                else
                {
                    var template = ctx.DataContext.Templates.Single(p => p.TemplateId == ReadProperty(IdProperty) && p.UserName == ReadProperty(UserNameProperty));

                    template.Name = ReadProperty(NameProperty);
                    template.Description = ReadProperty(DesProperty);
                    template.Contents = new XElement("T", ReadProperty(ContentsProperty));
                    template.ShareLevel = ReadProperty(ShareLevelProperty);
                    template.Grade = ReadProperty(GradeProperty);
                    template.CreateDate = ReadProperty(CreateDateProperty);
                    template.LastModifiedDate = ReadProperty(LastModifiedDateProperty);
                }
                ctx.DataContext.SubmitChanges();
            }
        }

        #endregion

        #region Data Access - Delete

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                if (ReadProperty(IsLinkProperty))
                {
                    ctx.DataContext.DeleteLinkTemplate(ReadProperty(IdProperty), ReadProperty(OwnerProperty), ReadProperty(UserNameProperty));
                }
                else
                {
                    ctx.DataContext.DeleteTemplate(ReadProperty(IdProperty), ReadProperty(UserNameProperty));
                }
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected void DataPortal_Delete(DCriteria criterial)
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                if (criterial.IsLink)
                {
                    ctx.DataContext.DeleteLinkTemplate(criterial.Id, criterial.OwnerName, criterial.UserName);
                }
                else
                {
                    ctx.DataContext.DeleteTemplate(criterial.Id, criterial.UserName);
                }
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(Criteria criteria)
        {
        }
        #endregion


        #region Authorization Rules

        protected override void AddAuthorizationRules()
        {
           
        }

        protected static void AddObjectAuthorizationRules()
        {
            Csla.Security.AuthorizationRules.AllowCreate(typeof(BizTemplate), SystemRole.Server.ToString());
            Csla.Security.AuthorizationRules.AllowEdit(typeof(BizTemplate), SystemRole.Server.ToString());
            Csla.Security.AuthorizationRules.AllowDelete(typeof(BizTemplate), SystemRole.Server.ToString());
        }

        #endregion
    }

    #endregion
}
