/*
 * Defines DeleteEventArgs, which carries the items of a delete request, and DataObjectSource, an
 * immutable pair of a data source and an optional data member compared by value. Two instances are
 * equal when both parts are equal, with two nulls counting as equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings
{
    public class DeleteEventArgs : EventArgs
    {
        public DeleteEventArgs(IList items)
        {
            Items = items;
        }

        public IList Items { get; private set; }
    }

    public struct DataObjectSource
    {
        private readonly object _dataSource;

        private readonly string _dataMember;

		public DataObjectSource(object dataSource, string dataMember = null)
		{
			_dataSource = dataSource;
			_dataMember = dataMember;
		}


        public object DataSource
        {
            get { return _dataSource; }
        }

        public string DataMember
        {
            get { return _dataMember; }
        }

        #region Equality members

        bool Equals(DataObjectSource other)
        {
            return Equals(DataSource, other.DataSource) && Equals(DataMember, other.DataMember);
        }

		public override int GetHashCode()
		{
			// A null part hashes as 0. The source hash is multiplied by 397 and XORed with the
			// member hash.
			return (DataSource != null ? DataSource.GetHashCode() : 0)*397 ^ (DataMember != null ? DataMember.GetHashCode() : 0);
		}

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Only a boxed DataObjectSource can match.
            return obj.GetType() == GetType() && Equals((DataObjectSource)obj);
        }

        #endregion
    }
}
