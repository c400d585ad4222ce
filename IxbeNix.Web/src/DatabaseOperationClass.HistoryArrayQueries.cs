/*
 * Lets callers receive history records in a fixed-size array instead of a list. Each wrapper runs
 * the matching list query into a fresh list and copies as many records as fit. It returns the
 * copied count. The SD4 and B150 limited add methods size the array at twice their limit and trim
 * the table using this count.
 */
using System;
using System.Collections.Generic;

//資料庫操作類別: the array forms of the history queries, used by the add methods that keep a table to a limit
public partial class DatabaseOperationClass
{
    // Copies the records, oldest first, into the caller's array and returns how many it holds.
    private static int copyToArray<T>(List<T> list, T[] array)
    {
        // The copy stops at the shorter length. With 25 records and a 20-slot array, 20 are copied
        // and the last 5 are dropped. With 3 records, slots 3 onward keep whatever the caller put
        // there.
        int count = Math.Min(list.Count, array.Length);
        for (int i = 0; i < count; i++)
            array[i] = list[i];
        return count;
    }

    /// <summary>
    /// The list query's own return value is ignored. The result is the number of records copied, so
    /// a query that reads nothing yields 0.
    /// </summary>
    public int queryMicroControlUnitData(string mac, ref MicroControlUnitClass[] mcu_struct_class_array)
    {
        List<MicroControlUnitClass> list = new List<MicroControlUnitClass>();
        queryMicroControlUnitData(mac, ref list);
        return copyToArray(list, mcu_struct_class_array);
    }

    public int queryFPxData(int table_num, string mac, ref FPxClass[] fpx_struct_class_array)
    {
        List<FPxClass> list = new List<FPxClass>();
        queryFPxData(table_num, mac, ref list);
        return copyToArray(list, fpx_struct_class_array);
    }

    public int queryM8TablexData(int table_num, string mac, ref M8TablexClass[] m8_x_struct_class_array)
    {
        List<M8TablexClass> list = new List<M8TablexClass>();
        queryM8TablexData(table_num, mac, ref list);
        return copyToArray(list, m8_x_struct_class_array);
    }

    /// <summary>
    /// SD4 rows come back ordered by date_time ascending, so array index 0 holds the device's
    /// oldest stored reading.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, ref SD4TablexClass[] struct_class_array)
    {
        List<SD4TablexClass> list = new List<SD4TablexClass>();
        querySD4TablexData(table_num, mac, ref list);
        return copyToArray(list, struct_class_array);
    }

    public int querySD16TablexData(int table_num, string mac, ref SD16TablexClass[] struct_class_array)
    {
        List<SD16TablexClass> list = new List<SD16TablexClass>();
        querySD16TablexData(table_num, mac, ref list);
        return copyToArray(list, struct_class_array);
    }

    public int queryB150TablexData(int table_num, string mac, ref B150TablexClass[] struct_class_array)
    {
        List<B150TablexClass> list = new List<B150TablexClass>();
        queryB150TablexData(table_num, mac, ref list);
        return copyToArray(list, struct_class_array);
    }

    public int queryNIBTablexData(int table_num, string mac, ref NIBTablexClass[] struct_class_array)
    {
        List<NIBTablexClass> list = new List<NIBTablexClass>();
        queryNIBTablexData(table_num, mac, ref list);
        return copyToArray(list, struct_class_array);
    }
}
