using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SelviBex.DalLinq
{
    /// <summary>A row that reaches related rows through the context that loaded or inserted it.</summary>
    public abstract class Entity
    {
        /// <summary>
        /// Set by Query when a row is read and after the row is inserted by SubmitChanges. A row
        /// made with new and not yet submitted has none, so its associations throw
        /// NullReferenceException.
        /// </summary>
        internal SelviBexDataContext Context;
    }

    #region Tables

    public class User : Entity
    {
        public string UserName { get; set; }
        public int Sid { get; set; }
        public bool ShowSid { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ExpiredDate { get; set; }
        public DateTime? LastActiveDate { get; set; }
        public DateTime? PayDate { get; set; }
        public string Referee { get; set; }
        public bool IsRead { get; set; }
        public string SysMsg { get; set; }
        public string UserMsg { get; set; }
        public string Comment { get; set; }
        public decimal RefRate { get; set; }
        public int PayRef { get; set; }

        /// <summary>
        /// Every read loads the whole UsersInRoles table and filters it in memory. The rows it
        /// yields are tracked by that table, so changes made to them are written by the next
        /// SubmitChanges.
        /// </summary>
        public IEnumerable<UsersInRole> UsersInRoles => Context.UsersInRoles.Where(r => r.UserName == UserName);
    }

    public class Role
    {
        public string RoleName { get; set; }
        public string Description { get; set; }
    }

    public class UsersInRole : Entity
    {
        public string UserName { get; set; }
        public string RoleName { get; set; }

        /// <summary>
        /// Single throws when no Roles row, or more than one, has this name. Each read loads the
        /// whole Roles table.
        /// </summary>
        public Role Role => Context.Roles.Single(r => r.RoleName == RoleName);
    }

    public class Config
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }

    public class Template
    {
        public Guid TemplateId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Parsed from the column's text. It is written back as unformatted xml text, and tracked
        /// rows compare it as text, so editing the element in place counts as a change.
        /// </summary>
        public XElement Contents { get; set; }
        public string UserName { get; set; }
        public short ShareLevel { get; set; }
        public int Grade { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastModifiedDate { get; set; }
    }

    public class LinkTemplate
    {
        public Guid TemplateId { get; set; }
        public string UserName { get; set; }
        public string OwnerName { get; set; }
        public XElement Contents { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastModifiedDate { get; set; }
    }

    #endregion

    #region Procedure rows

    /// <summary>
    /// Properties are filled from columns of the same name, without regard to case. A column with
    /// no property is dropped, and a property with no column keeps its default.
    /// </summary>
    public class LogSysResult
    {
        public int Sid { get; set; }
        public bool ShowSid { get; set; }
        public string Referee { get; set; }
        public decimal RefRate { get; set; }
        public bool? Locked { get; set; }
        public string SystemId { get; set; }
        public string ComputerName { get; set; }
    }

    public class IsFormalUserResult
    {
        public short? Ret { get; set; }
    }

    /// <summary>A row of GetMyTemplate and of GetShareTemplate.</summary>
    public class GetMyTemplateResult
    {
        public Guid TemplateId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public XElement Contents { get; set; }
        public string UserName { get; set; }
        public int Sid { get; set; }
        public bool ShowSid { get; set; }
        public short ShareLevel { get; set; }
        public int Grade { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastModifiedDate { get; set; }
    }

    public class GetMyLinkTemplateResult
    {
        public Guid TemplateId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public XElement Contents { get; set; }
        public string UserName { get; set; }
        public string OwnerName { get; set; }
        public int OwnerSid { get; set; }
        public bool OwnerShowSid { get; set; }
        public short ShareLevel { get; set; }
        public int Grade { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastModifiedDate { get; set; }
    }

    public class GetShareTemplatePagesResult
    {
        public int? RowCount { get; set; }
    }

    public class GetMyPupilResult
    {
        public string UserName { get; set; }
        public int Sid { get; set; }
        public bool ShowSid { get; set; }
        public string RoleName { get; set; }
        public int PayRef { get; set; }
    }

    public class GetUserInfoResult
    {
        public string UserName { get; set; }
        public int Sid { get; set; }
        public bool ShowSid { get; set; }
        /// <summary>
        /// A null column sets a non-nullable property to its default (DateTime.MinValue here),
        /// because reflection passes null as the value type's default.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public DateTime ExpiredDate { get; set; }
        public DateTime LastActiveDate { get; set; }
        public string Referee { get; set; }
        public bool IsRead { get; set; }
        public string SysMsg { get; set; }
        public string UserMsg { get; set; }
        public string Comment { get; set; }
        public string RoleName { get; set; }
        public decimal RefRate { get; set; }
        public DateTime? PayDate { get; set; }
        public int PayRef { get; set; }
    }

    public class SetRefereeResult
    {
        public string RetType { get; set; }
    }

    #endregion
}
