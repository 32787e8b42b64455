/*
 * Base class for plain objects filled from a ComponentFixture's named value arrays. It describes
 * its own serializable fields by reflection. SetValueArray writes one field from the array stored
 * under that field's name, turning nested fixtures into new child objects and building List<>
 * instances for list fields. FixFixtureLoader calls OnAssign after every field has been set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AOT;
using UnityEngine;

namespace HotUpdate
{
	public abstract class FixComponentFixtureBase : IFixtureComponent
	{
		public ComponentFixture Fixture {get;set;}

		public virtual void OnAssign()
		{
		}

		/// <summary>
		/// Builds one entry per field chosen by GetSerializeProperty, recording its element type,
		/// whether it is an array or List&lt;&gt;, and whether its elements are fixture objects;
		/// FixFixtureLoader caches the result per type.
		/// </summary>
		public virtual ComponentFiledInfo[] GetAllFiledInfos()
		{
			var filedInfos = FixFixtureUtil.GetSerializeProperty(GetType());
			int filedCount = filedInfos.Count;
			ComponentFiledInfo[] commonFiledInfos = new ComponentFiledInfo[filedCount];
			int index = 0;
			for (int i = 0, n = filedCount; i < n; i++)
			{
				var fieldInfo = filedInfos[i];
				bool isArray = FixFixtureUtil.IsArray(fieldInfo);
				Type fieldType = FixFixtureUtil.GetElementType(fieldInfo);
				bool isFixture = typeof(IFixtureComponent).IsAssignableFrom(fieldType);
				commonFiledInfos[index++] = new ComponentFiledInfo()
				{
					ElementType = fieldType,
					IsArray = isArray,
					IsFixture = isFixture,
					Name = fieldInfo.Name
				};
			}

			return commonFiledInfos;
		}

		public void SetValueArray(ComponentFiledInfo info, Array array, bool forInspector = false)
		{
			// Array and List<> fields get a new array the size of the source, filled element by
			// element, so an empty source yields an empty collection rather than null.
			if (info.IsArray)
			{
				var newArray = CreateArray(info, array);
				FullArray(array, newArray, info, forInspector);
				SetObject(info, newArray);
				return;
			}

			// Single fields use only element 0; an empty source leaves the field unchanged.
			if (array.Length > 0)
			{
				var value = array.GetValue(0);
				if (info.IsFixture)
				{
					var target = value as ComponentFixture;
					// Uses Unity's bool check, so a missing or destroyed fixture counts as absent
					// and the field is not set.
					if (target)
					{
						IFixtureComponent childObj = (IFixtureComponent)Activator.CreateInstance(info.ElementType);
						// The inspector path only links the child to its fixture; the runtime path
						// runs a full FixAssign, filling the child's fields and calling its
						// OnAssign.
						if (forInspector)
						{
							childObj.Fixture = target;
						}
						else
						{
							target.FixAssign(childObj);
						}
						SetObject(info, childObj);
					}
					else
					{
						ShowNullValueError(forInspector, target, info.Name);
					}
				}
				else
				{
					UnityEngine.Object temp = value as UnityEngine.Object;
					if (temp != null)
					{
						if (temp)
						{
							SetObject(info, value);
						}
						else
						{
							ShowNullValueError(forInspector, temp, info.Name);
						}
					}
					else
					{
						// Null non-Unity values are skipped, keeping the field's current value.
						if (value != null)
						{
							SetObject(info, value);
						}
					}
				}
			}
		}

		protected virtual Array CreateArray(ComponentFiledInfo info, Array array)
		{
			// Always builds a plain array. For a List<> field, SetObject builds the list from
			// this array.
			return Array.CreateInstance(info.ElementType ?? throw new InvalidOperationException(), array.Length);
		}

		protected virtual void SetObject(ComponentFiledInfo info, object obj)
		{
			var field = GetType().GetField(info.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			if (field == null)
			{
				LogUtil.LogError("ItemInfo Filed " + info.Name + " is not found!");
				return;
			}

			// A List<> field gets a new list built from the array through the
			// List<T>(IEnumerable<T>) constructor.
			if (obj is Array array && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
			{
				obj = Activator.CreateInstance(field.FieldType, new object[] { array });
			}

			field.SetValue(this, obj);
		}

		private void FullArray(Array src, Array newArray, ComponentFiledInfo info, bool forInspector)
		{
			if (info.IsFixture)
			{
				for (int i = 0, n = src.Length; i < n; i++)
				{
					// A child is created for every slot, even when its fixture is missing or
					// destroyed, so such slots hold an unassigned child rather than null.
					IFixtureComponent childObj = (IFixtureComponent)Activator.CreateInstance(info.ElementType, false);
					ComponentFixture fixture = src.GetValue(i) as ComponentFixture;
					if (fixture)
					{
						if (forInspector)
						{
							childObj.Fixture = fixture;
						}
						else
						{
							fixture.FixAssign(childObj);
						}
					}

					newArray.SetValue(childObj, i);
				}
			}
			else
			{
				if (info.ElementType.IsSubclassOf(typeof(UnityEngine.Object)))
				{
					for (int i = 0, n = src.Length; i < n; i++)
					{
						UnityEngine.Object temp = (UnityEngine.Object)src.GetValue(i);
						// Destroyed Unity objects are written as real nulls.
						newArray.SetValue(temp ? src.GetValue(i) : null, i);
					}
				}
				else
				{
					Array.Copy(src, newArray, newArray.Length);
				}
			}
		}

		private void ShowNullValueError(bool forInspector, UnityEngine.Object obj, string name)
		{
		}
	}
}
