// Stand-in for the SimpleWPF MVVM library (not served by any registry): property change notification,
// written from the calls that the five programs make.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace SimpleWPF.Components
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool OnPropertyChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected bool OnPropertyChanged<T>(ref T field, T value, Expression<Func<T>> property)
        {
            return OnPropertyChanged(ref field, value, PropertyName(property.Body));
        }

        /// <summary>The member named by a property selector such as () => Name or o => o.Name.</summary>
        protected static string PropertyName(Expression body)
        {
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            return ((MemberExpression)body).Member.Name;
        }
    }
}
