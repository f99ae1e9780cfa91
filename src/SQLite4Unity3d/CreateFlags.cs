namespace SQLite4Unity3d
{
    using System;

    [Flags]
    public enum CreateFlags
    {
        None = 0,

        ImplicitPK = 1,
        ImplicitIndex = 2,

        /// <summary>
        /// AllImplicit is ImplicitPK | ImplicitIndex (1 + 2 = 3).
        /// </summary>
        AllImplicit = 3,

        AutoIncPK = 4
    }
}
