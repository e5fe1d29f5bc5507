using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.Common.FrameComponent
{
    /// <summary>Binds a frame command to the handlers of a component or window.</summary>
    public class FrameCommandBinding
    {
        public FrameCommandBinding(IFrameCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            Command = command;
            CommandId = command.Id;
        }

        /// <summary>Binds the command with this id; the command itself is reached through the binding's id.</summary>
        public FrameCommandBinding(int commandId)
        {
            CommandId = commandId;
        }

        public int CommandId { get; private set; }

        public IFrameCommand Command { get; private set; }

        public event EventHandler Executed;
        public event EventHandler<UpdateCommandStateEventArgs> UpdateCommandState;

        /// <summary>Runs the command's handlers; false when nothing is bound to it.</summary>
        public bool Execute()
        {
            EventHandler executed = Executed;
            if (executed == null)
            {
                return false;
            }
            executed(this, EventArgs.Empty);
            return true;
        }

        /// <summary>The command's state; a binding without a state handler is enabled.</summary>
        public UpdateCommandStateEventArgs QueryState()
        {
            var args = new UpdateCommandStateEventArgs { IsEnabled = true };
            UpdateCommandState?.Invoke(this, args);
            return args;
        }
    }

    /// <summary>The command bindings of a component or window.</summary>
    public class FrameCommandBindings : Collection<FrameCommandBinding>
    {
        /// <summary>The binding of the command with this id, or null.</summary>
        public FrameCommandBinding Find(int commandId)
        {
            return this.FirstOrDefault(b => b.CommandId == commandId);
        }
    }
}
