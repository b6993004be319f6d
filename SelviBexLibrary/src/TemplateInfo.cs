/*
 * User name and Guid id pair based on ReadOnlyBase; the internal constructor limits creation to
 * this assembly.
 */
using System;
using Csla;
using Csla.Data;
using Csla.Validation;


namespace SelviBex.Library 
{
    [Serializable()]
    public class TemplateInfo: ReadOnlyBase<TemplateInfo>
    {
        public string UserName { get; set; }
        public Guid Id { get; set; }

        internal TemplateInfo(string username,Guid id) 
        {
            UserName = username ;
            Id = id;
        }
    }

}
