/*
 * Names a List of ManufacturerTable as its own type, adding no members.
 */
using System.Collections.Generic;

namespace SYDALIX.CIP
{
    public class ManufacturerTableList : List<ManufacturerTable>
    {
    }
}
