/*
 * Holds four public string fields; as a struct, copies are independent.
 */
namespace TimeSystem.Salary
{
    public struct SalaryItem
    {
        public string salaryItemType;
        public string salaryItemName;
        public string colType;
        public string SalaryItemValue;
    }
}
