/*
 * Defines the permissions that can be granted in the application, each paired with a display
 * label, and the kinds of tables and fields the application works with.
 */
using SYDALIX.CIP.DistributorSearch.Future;
using System.ComponentModel;

namespace SYDALIX.CIP
{
    /// <summary>
    /// Each Description attribute holds the readable label for a permission, while code refers to
    /// the member name.
    /// </summary>
    public enum CIPPermission
    {
        [Description("Add TMP Parts")]
        CreateTMPParts,
        [Description("Edit TMP Parts")]
        EditTMPParts,
        [Description("Delete TMP Parts")]
        DeleteTMPParts,
        [Description("Add Formal Parts")]
        CreateFormalParts,
        [Description("Edit Formal Parts")]
        EditFormalParts,
        [Description("Delete Formal Parts")]
        DeleteFormalParts,
        [Description("Add Manufacturer Parts")]
        AddManufacturerParts,
        [Description("Edit Manufacturer Parts")]
        EditManufacturerParts,
        [Description("Delete Manufacturer Parts")]
        DeleteManufacturerParts,
        [Description("Create Global Searches")]
        CreateGlobalSearches,
        [Description("User Admin")]
        UserAdmin,
        [Description("Define Roles")]
        DefineRoles,
        [Description("Set Rules")]
        SetRules,
        [Description("Load License")]
        LoadLicense,
        [Description("Configure Email Notifications")]
        EmailNotification,
        [Description("Define Incremental PN Format")]
        IncrementPNFormat,
        [Description("Customize User Fields")]
        CustomizeUserEditableFields,
        [Description("Sync DistributorData")]
        SyncDistributorData,
        [Description("Configure Distributors")]
        ConfigureDistributors
    }

    public enum CIPTableType
    {
        Component,
        Manufacturer,
        ComponentManufacturerPart
    }

    public enum CIPFieldType
    {
        Text,
        Link
    }
}
