using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace OblaVo.CommonStructures
{
    /// <summary>A list of items of one type that describes the properties of that type to data binding</summary>
    public class TypedList : ArrayList, ITypedList
    {
        /// <summary>
        /// Items added to the list are not checked against the item type.
        /// </summary>
        public TypedList(Type itemType)
        {
            mItemType = itemType;
        }

        #region Properties

        /// <summary>The type of the list's items</summary>
        public Type ItemType
        {
            get { return mItemType; }
        }

        /// <summary>The list that this list was made from</summary>
        public IList NativeData { get; set; }

        #endregion

        #region Methods

        /// <summary>Gets the type that the accessors lead to: the last accessor's property type, or its element type
        /// when it is a list or another enumerable; <see cref="ItemType"/> when there are no accessors.</summary>
        public Type GetItemType(PropertyDescriptor[] listAccessors)
        {
            // With no accessors the list itself is bound, so its own item type is used.
            if (listAccessors == null || listAccessors.Length == 0)
            {
                return mItemType;
            }
            Type lType = listAccessors[listAccessors.Length - 1].PropertyType;
            // Arrays are checked before other enumerables, so an int[] property gives int.
            if (lType.IsArray)
            {
                return lType.GetElementType();
            }
            // A string is enumerable, but it stays a string rather than a list of char.
            if (lType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(lType))
            {
                // An int indexer gives the element type, e.g. List<ScopeItemProxy> gives
                // ScopeItemProxy.
                PropertyInfo lIndexer = lType.GetProperty("Item", new[] { typeof(int) });
                if (lIndexer != null)
                {
                    return lIndexer.PropertyType;
                }
                // With no such indexer, as for HashSet<OccurrenceProxy>, the IEnumerable<T>
                // argument is used. A non-generic enumerable stays as it is.
                Type lEnumerable = lType.IsGenericType && lType.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? lType : lType.GetInterface("IEnumerable`1");
                return lEnumerable != null ? lEnumerable.GetGenericArguments()[0] : lType;
            }
            return lType;
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(GetItemType(listAccessors));
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            // The list name is the item type's name, e.g. "IncidentProxy" when there are no
            // accessors.
            return GetItemType(listAccessors).Name;
        }

        #endregion

        #region Fields

        private readonly Type mItemType;

        #endregion
    }
}
