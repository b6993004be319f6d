/*
 * Editable configuration entry: a string Id and a string Value, stored as one row of the Configs
 * table through a LINQ data context. Callers use the static factories. AddConfig builds a new
 * object locally without touching the database, GetConfig loads one row, and DelConfig deletes one
 * row straight away. A created object is new, so saving it runs DataPortal_Insert. Every data
 * portal method opens the data context through ContextManager under the name SelviBex, and only
 * the Administrator role may create, edit or delete.
 */
using System;
using System.Linq;

using Csla;
using Csla.Validation;
using Csla.Data;

using SelviBex.DalLinq; 

namespace SelviBex.Library
{
    [Serializable()]
    public class BizConfig : BusinessBase<BizConfig>
    {
        #region 属性声明
        /// <summary>
        /// 配置项
        /// </summary>
        private static PropertyInfo<string> IdProperty = RegisterProperty<string>(typeof(BizConfig), new PropertyInfo<string>("Id"));
        /// <summary>
        /// 值
        /// </summary>
        private static PropertyInfo<string> ValueProperty = RegisterProperty<string>(typeof(BizConfig), new PropertyInfo<string>("Value"));
        #endregion

        #region 属性方法
        /// <summary>
        /// 配置项
        /// </summary>
        public string Id
        {
            get { return GetProperty<string>(IdProperty); }
            // SetProperty checks access and marks the object dirty; the data portal methods use
            // LoadProperty instead, so loading does not count as an edit.
            set { SetProperty<string>(IdProperty, value); }
        }
        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return GetProperty<string>(ValueProperty); }
            set { SetProperty<string>(ValueProperty, value); }
        }
        #endregion
        #region 工厂方法
        /// <summary>
        /// Deletes the row directly through the data portal without fetching an object first;
        /// DataPortal_Delete throws if no row has this id.
        /// </summary>
        public static void DelConfig(string id)
        {
            DataPortal.Delete<BizConfig>(
                new SingleCriteria<BizConfig, string>(id));
        }

        /// <summary>
        /// Returns a new, unsaved object holding the given id and value; nothing reaches the
        /// database until Save runs DataPortal_Insert.
        /// </summary>
        public static BizConfig AddConfig(string id, string value)
        {
            return DataPortal.Create<BizConfig>(new Criteria(id, value));
        }

        /// <summary>
        /// 获取配置信息（可编辑类型）
        /// </summary>
        /// <returns>配置信息</returns>
        public static BizConfig GetConfig(string id)
        {

            // If no row matches, the result still carries the requested id, with an empty Value
            // rather than null.
            return DataPortal.Fetch<BizConfig>(new SingleCriteria<BizConfig, string>(id));
        }

        #endregion
        #region 构造函数

        private BizConfig() { /* 强制使用工厂方法 */ }

        #endregion

        #region 工厂方法实现

        /// <summary>
        /// 初始化对象方法
        /// </summary>
        [Serializable]
        protected class Criteria
		{
		  private string mId;
          private string mValue;

          public string Id
		  {
			get{return mId;}
		  }

          public string Value
          {
              get { return mValue; }
          }

          internal Criteria(string vid, string vvalue)
		  {
              mId = vid;
              mValue = vvalue; 
		  }
		}

        /// <summary>
        /// RunLocal keeps creation on the calling side, so there is no server round trip; the
        /// values are only loaded, not checked against the table.
        /// </summary>
        [RunLocal]
        protected void DataPortal_Create(Criteria criteria)
        {
            LoadProperty<string>(IdProperty, criteria.Id);
            LoadProperty<string>(ValueProperty, criteria.Value);
        }


        private void DataPortal_Fetch(SingleCriteria<BizConfig, string> criteria)
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                var result = from p in ctx.DataContext.Configs
                             where p.Id == criteria.Value
                             select p;
                // DefaultIfEmpty yields a single null when nothing matches, so Single returns null
                // for a missing id; Single still throws if two rows share the id.
                var config = result.DefaultIfEmpty().Single();
                // The Id comes from the criteria, not the row, so it is set even when no row
                // exists.
                LoadProperty<string>(IdProperty, criteria.Value);
                if (config !=null )
                {
                    LoadProperty<string>(ValueProperty, config.Value);
                }
                else
                {
                    LoadProperty<string>(ValueProperty, string.Empty);
                }
            }
        }

        /// <summary>
        /// Runs inside a TransactionScope; SubmitChanges writes the one new row, and a duplicate
        /// key or database error goes back to the caller.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                SelviBex.DalLinq.Config vConfig = new SelviBex.DalLinq.Config();
                vConfig.Id = ReadProperty<string>(IdProperty);
                vConfig.Value = ReadProperty<string>(ValueProperty);
                
                ctx.DataContext.Configs.InsertOnSubmit(vConfig);
                ctx.DataContext.SubmitChanges();
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(SingleCriteria<BizConfig, string> criteria)
        {
            using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
            {
                // First throws when the id is absent, so deleting an unknown key fails instead of
                // doing nothing.
                SelviBex.DalLinq.Config vConfig = ctx.DataContext.Configs.Where(c => c.Id == criteria.Value).First();
                ctx.DataContext.Configs.DeleteOnSubmit(vConfig);
                ctx.DataContext.SubmitChanges();
            }
        }

        protected override void AddAuthorizationRules()
        {
            
        }

        /// <summary>
        /// Only the Administrator role may create, edit or delete; fetching is not restricted here.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            Csla.Security.AuthorizationRules.AllowCreate(typeof(BizConfig), SystemRole.Administrator.ToString());
            Csla.Security.AuthorizationRules.AllowEdit(typeof(BizConfig), SystemRole.Administrator.ToString());
            Csla.Security.AuthorizationRules.AllowDelete(typeof(BizConfig), SystemRole.Administrator.ToString());
        }

        #endregion
    }
}
