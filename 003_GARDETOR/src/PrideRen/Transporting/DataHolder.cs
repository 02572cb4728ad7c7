using System.Collections.Generic;
using Interlace.Amf;
using UnityEngine;


namespace PrideRen.Transporting
{
	/// <summary>
	/// Writes values under keys "0", "1", "2"… in call order, and reads them back in the same
	/// order. All state is static, so any Init call restarts the one shared holder.
	/// </summary>
	public sealed class DataHolder
    {
		private static IDictionary<string, object> _data;
		private static IDictionary<string, object> _stored;
		private static int _index;
		private static bool _changed;
		
		private Dictionary<int, string> _indexStringMap = new Dictionary<int, string>();
		
		private DataHolder() { }

		private static DataHolder _instance = null;
		private static DataHolder Instance {
		    get {
                if (_instance == null)
                    _instance = new DataHolder();
                return _instance;
            }
        }

	    
		public static bool IsDataChanged {
			get { return _changed; }
		}

	    
		public static DataHolder InitWithChecking(IDictionary<string, object> data, IDictionary<string, object> storedData) {
			_changed = false;
			_index = 0;
			_data = data;
			_stored = storedData;

			return Instance;
		}


		/// <summary>
		/// Does not reset IsDataChanged; only InitWithChecking does.
		/// </summary>
		public static DataHolder Init(IDictionary<string, object> data) {
			_index = 0;
			_data = data;
			_stored = null;

			return Instance;
		}

        public static DataHolder Init()
        {
            _index = 0;
            _data = new Dictionary<string, object>();
            _stored = null;

            return Instance;
        }


        /// <summary>
        /// Vectors and quaternions take one key per component; a Vector3 uses three. When stored
        /// data is set, a value equal to the stored one is not written, but the index still
        /// advances so later keys line up. force writes it anyway. data must not be null.
        /// </summary>
        public DataHolder Add(object data, bool force = false) 
        {
			System.Type type = data.GetType();

			if (type == typeof(Vector3)) {
				AddVector3((Vector3)data);
			}
			else if (type == typeof(Vector2)) {
				AddVector2((Vector2)data);
			}
			else if (type == typeof(Quaternion)) {
				AddQuaternion((Quaternion)data);
			}
			else 
            {
                var strInd = GetIndex();
				if (_stored != null) 
                {
					if (_stored.ContainsKey(strInd) && CompareObjects(_stored[strInd], data)&&!force) 
                    {
						++_index;
						return this;
					}
					else
						_stored[strInd] = data;
				}

				_changed = true;
				// Throws if the key already exists, for example after adding again without Init.
				_data.Add(strInd, data);
				++_index;
			}
			
			return this;
		}

		/// <summary>
		/// The length goes first. For example, [a, b] is written as "0"=2, "1"=a, "2"=b.
		/// </summary>
		public DataHolder AddArray(object[] array) 
        {
			int count = array.Length;
			Add(count);
			
			for (int i = 0; i < count; i++) {
				Add(array[i]);
			}
			
			return this;
		}


		/// <summary>
		/// Must read types in the same order they were added. A key skipped as unchanged is absent,
		/// and reading it throws.
		/// </summary>
		public T Get<T>() 
        {
			System.Type type = typeof(T);

			if (type == typeof(Vector3)) {
				return (T)GetVector3();
			}
			if (type == typeof(Vector2)) {
				return (T)GetVector2();
			}
			if (type == typeof(Quaternion)) {
				return (T)GetQuaternion();
			}

			T data = (T)System.Convert.ChangeType(_data[GetIndex()], typeof(T));
            ++_index;
			
			return data;
		}

		public T[] GetArray<T>() 
        {
			int count = Get<int>();
			T[] array = new T[count];

			for (int i = 0; i < count; i++) {
				array[i] = Get<T>();
			}

			return array;
		}

		internal IDictionary<string, object> GetData() {
			return _data;
		}

		private string GetIndex() 
        {
            // Caches index strings so each index is formatted only once.
            if(!_indexStringMap.ContainsKey(_index))
                _indexStringMap[_index] = _index.ToString();
			return _indexStringMap[_index];
		}

		/// <summary>
		/// Only bool, int, float, double and string can match. Any other type counts as changed and
		/// is always written.
		/// </summary>
		private bool CompareObjects(object o1, object o2) {
			System.Type type = o1.GetType();
			if (type == o2.GetType()) {
				if (type == typeof(bool)) {
					return (bool)o1 == (bool)o2;
				}
				else if (type == typeof(int)) {
					return (int)o1 == (int)o2;
				}
				else if (type == typeof(float)) {
					// Floats within 0.00001 of each other count as equal.
					if (System.Math.Abs((float)o1 - (float)o2) > 0.00001f)
						return false;
					else
						return true;
				}
				else if (type == typeof(double)) {
					if (System.Math.Abs((double)o1 - (double)o2) > 0.00001f)
						return false;
					else
						return true;
				}
				else if (type == typeof(string)) {
					return (string)o1 == (string)o2;
				}
			}
			return false;
		}

		private object GetVector3() {
			Vector3 vector = Vector3.zero;
			vector.x = Get<float>();
			vector.y = Get<float>();
			vector.z = Get<float>();

			return vector;
		}

		private object GetVector2() {
			Vector2 vector = Vector2.zero;
			vector.x = Get<float>();
			vector.y = Get<float>();

			return vector;
		}

		private object GetQuaternion() {
			Quaternion quaternion = Quaternion.identity;
			quaternion.x = Get<float>();
			quaternion.y = Get<float>();
			quaternion.z = Get<float>();
			quaternion.w = Get<float>();

			return quaternion;
		}

		private void AddVector3(Vector3 vector) {
			Add(vector.x);
			Add(vector.y);
			Add(vector.z);
		}

		private void AddVector2(Vector2 vector) {
			Add(vector.x);
			Add(vector.y);
		}

		private void AddQuaternion(Quaternion quaternion) {
			Add(quaternion.x);
			Add(quaternion.y);
			Add(quaternion.z);
			Add(quaternion.w);
		}
	}
}
