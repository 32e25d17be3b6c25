namespace SyreRio.Extensions.Interfaces
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Interface IWindowsCMD
    /// </summary>
    public interface IWindowsCMD
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="timeToWait">The time to wait.</param>
        /// <returns>System.String.</returns>
        Task<string> ExecuteCommand(string command, TimeSpan? timeToWait = default);

        /// <summary>
        /// kills the proces.
        /// </summary>
        /// <param name="procesFullName">Full name of the proces.</param>
        /// <returns><c>true</c> if [killed] the specified proces full name; otherwise, <c>false</c>.</returns>
        Task<bool> KillProces(string procesFullName);
    }
}
