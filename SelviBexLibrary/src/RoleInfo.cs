using System;

using Csla;

namespace SelviBex.Library
{
  /// <summary>
  /// Contains information for a single BizRole.
  /// </summary>
  [Serializable]
  public class RoleInfo : ReadOnlyBase<RoleInfo>
  {
    /// <summary>
    /// Both fields are set only by the constructor, so an instance never changes after creation.
    /// </summary>
    private string _name;
    private string _description;

    #region Business Properties and Methods

    /// <summary>
    /// Role Name
    /// </summary>
    public string Name
    {
      get { return _name; }
    }

    /// <summary>
    /// Role Description
    /// </summary>
    public string Description
    {
      get { return _description; }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Creates an instance of the <see cref="RoleInfo"/> object.
    /// </summary>
    /// <param name="name">Role name.</param>
    /// <param name="description">Role description.</param>
    internal RoleInfo(string name, string description)
    {
      _name = name;
      _description = description;
    }

    #endregion

    #region ToString

    /// <summary>
    /// Gets a string representing this instance.
    /// </summary>
    /// <returns>String representation of this instance.</returns>
    public override string ToString()
    {
      // Returns just the role name, so list controls that bind to the object show the name.
      return _name;
    }

    #endregion
  }
}
