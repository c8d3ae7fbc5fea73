namespace BelviFen.Global.Core
{
    /// <summary>
    /// The second-level menus that open the import and export wizards (SysMenu.MenuFlag holds the name).
    /// </summary>
    public enum EnumSecondMenu
    {
        Employee,
        Punches,
        OpLog,
        CalculateResult,
        Import_Employee
    }
}
