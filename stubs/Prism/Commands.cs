// Stand-in for Prism 6.2 (Prism.Core, Prism.Wpf), which no registry here serves: only the members the
// installation manager's view models call. Commands run their delegates and raise CanExecuteChanged.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>A command running a delegate; ObservesCanExecute ties CanExecute to a property of the owner.</summary>
    public abstract class DelegateCommandBase : ICommand
    {
        private Func<object, bool> canExecute;

        protected DelegateCommandBase(Func<object, bool> canExecute)
        {
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public abstract void Execute(object parameter);

        /// <summary>
        /// CanExecute becomes the expression's value; CanExecuteChanged is raised whenever the owner
        /// of the property named in the expression raises PropertyChanged for it.
        /// </summary>
        protected void ObserveCanExecute(Expression<Func<object, bool>> canExecuteExpression)
        {
            Func<object, bool> compiled = canExecuteExpression.Compile();
            canExecute = compiled;
            MemberExpression member = canExecuteExpression.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must name a property.", nameof(canExecuteExpression));
            }
            INotifyPropertyChanged owner = member.Expression == null ? null
                : Expression.Lambda(member.Expression).Compile().DynamicInvoke() as INotifyPropertyChanged;
            if (owner != null)
            {
                string name = member.Member.Name;
                owner.PropertyChanged += (sender, args) =>
                {
                    if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == name)
                    {
                        RaiseCanExecuteChanged();
                    }
                };
            }
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action executeMethod;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true)
        {
        }

        /// <summary>
        /// Prism throws ArgumentNullException here when canExecuteMethod is null; this stub accepts
        /// it, and CanExecute then throws a NullReferenceException on its first call.
        /// </summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod) : base(o => canExecuteMethod())
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public override void Execute(object parameter)
        {
            executeMethod();
        }

        public DelegateCommand ObservesCanExecute(Expression<Func<object, bool>> canExecuteExpression)
        {
            ObserveCanExecute(canExecuteExpression);
            return this;
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> executeMethod;

        /// <summary>
        /// Prism throws an InvalidCastException here when T is a non-nullable value type; this stub
        /// accepts such a T, and Execute with a null parameter then fails at the cast.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod) : base(null)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public override void Execute(object parameter)
        {
            executeMethod((T)parameter);
        }

        public DelegateCommand<T> ObservesCanExecute(Expression<Func<object, bool>> canExecuteExpression)
        {
            ObserveCanExecute(canExecuteExpression);
            return this;
        }
    }
}
