// Stand-in for Prism 4 (Microsoft.Practices.Prism.ViewModel.NotificationObject), which is not served.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Microsoft.Practices.Prism.ViewModel
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // A body that is not a member access throws InvalidCastException here, whereas Prism 4
            // throws ArgumentException.
            MemberExpression member = (MemberExpression)propertyExpression.Body;
            RaisePropertyChanged(member.Member.Name);
        }
    }
}
