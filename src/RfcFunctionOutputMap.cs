/*
 * Turns the output of an RFC function into a new object of the requested type by reflection.
 * MapToObject creates the object and hands its public instance properties to MapProperties, which
 * reads each one by name: List<> properties from a table via MapTable, other non-string class
 * properties from a structure via MapStructure, and everything else from a field. MapTable and
 * MapStructure call MapProperties again on each row or structure, so nested types are filled the
 * same way.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using Dbosoft.YaNco;
using LanguageExt;
using LanguageExt.Common;

namespace SapCallService;

internal static class RfcFunctionOutputMap
{
    internal static Either<RfcError, RfcResult<T>> MapToObject<T>(this Either<RfcError, IFunction> either)
        where T : class, new()
    {
        return either
            .Map(func =>
            {
                // T needs a public parameterless constructor; properties that find no matching SAP
                // data keep the values this constructor gives them.
                var rst = new T();
                // 获取对象的所有公共实例属性
                var propertys = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                MapProperties(func, propertys, rst);
                return RfcResult<T>.Ok(rst);
            });
    }


    private static Either<RfcError, IList> MapTable(Either<RfcError, ITable> table, Type type, IList list)
    {
        return table.Map(t =>
        {
            var propertys = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var row in t.Rows)
            {
                var objT = Activator.CreateInstance(type);
                // A row type that yields no instance is skipped, so the list can hold fewer items
                // than the table has rows.
                if (objT is null) continue;
                MapProperties(row, propertys, objT);
                list.Add(objT);
            }

            return list;
        });
    }

    private static Either<RfcError, object?> MapStructure(Either<RfcError, IStructure> structure, Type type)
    {
        return structure
            .Map(s =>
            {
                var obj = Activator.CreateInstance(type);
                if (obj is null) return obj;
                var propertys = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                MapProperties(s, propertys, obj);
                return obj;
            });
    }

    private static void MapProperties(IDataContainer data, PropertyInfo[] property, object target)
    {
        //遍历实体对象
        foreach (var prop in property)
        {
            // A SapName attribute overrides the property name as the SAP name to look up.
            var retName = prop.GetCustomAttribute<SapNameAttribute>()?.Name ?? prop.Name;
            //属性类为集合类型
            if (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
            {
                //获取表格类型
                var tableType = prop.PropertyType.GetGenericArguments()[0];
                // The list is built with the property's own element type so SetValue accepts it.
                var tableList = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(tableType))!;
                // 从表格结果集中提取数据
                var table = MapTable(data.GetTable(retName), tableType, tableList);
                // An error from the table lookup leaves the property unset rather than failing the
                // whole mapping.
                table.Match(s => prop.SetValue(target, s), _ => { }, null);
            }
            else if (prop.PropertyType.IsClass && prop.PropertyType != typeof(string)) //属性类为类
            {
                var structure = MapStructure(data.GetStructure(retName), prop.PropertyType);
                structure.Match(s => prop.SetValue(target, s), _ => { }, null);
            }

            else ////属性类为普通类型，先当作字符串型处理，如果需要转为T其他类型，则需要先将机器类型转为字符串 
            {
                // Fields are read as text and then converted, so numbers and dates depend on the
                // text the SAP side returns; a nullable property takes its underlying type and a
                // DateTime is read from SAP's yyyyMMdd date text.
                var field = data.GetField<string>(retName);
                var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

                // With an int? property and the text "42", the underlying int is used and 42 is
                // set; conversion or parse failures throw and are not caught here.
                field.Match(
                    value => prop.SetValue(target, type == typeof(DateTime)
                        ? DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture)
                        : Convert.ChangeType(value, type)),
                    _ => { });
            }
        }
    }
}
