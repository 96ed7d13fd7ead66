/*
 * Each call forwards unchanged to the static method of CommandViewModel. TObject is inferred from
 * the receiver, so the selector lambda is typed against the caller's own class, and the
 * constraints require the command to be an ICommand and the submodel a CommandViewModel.
 */
using System;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Instance-style forms of CommandViewModel.SetCommand and AssignSubmodel, called from inside a
    /// view model as this.SetCommand(x => x.OkCommand, command).
    /// </summary>
    public static class CommandViewModelExtensions
    {
        /// <summary>
        /// The selector names the property and the command is the value to store in it.
        /// </summary>
        public static void SetCommand<TObject, TProperty>(this TObject model,
            Expression<Func<TObject, TProperty>> selectorExpression, TProperty command) where TObject : CommandViewModel
            where TProperty : ICommand
        {
            CommandViewModel.SetCommand(model, selectorExpression, command);
        }

        /// <summary>
        /// Works like SetCommand, but for a child view model instead of a command.
        /// </summary>
        public static void AssignSubmodel<TObject, TProperty>(this TObject model,
            Expression<Func<TObject, TProperty>> selectorExpression, TProperty submodel)
            where TObject : CommandViewModel where TProperty : CommandViewModel
        {
            CommandViewModel.AssignSubmodel(model, selectorExpression, submodel);
        }
    }
}
