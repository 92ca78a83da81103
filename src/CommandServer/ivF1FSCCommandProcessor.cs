/*
 * Command processor whose constructor only records the given ivF1 instance in m_electronic_system,
 * adding no behaviour of its own.
 */
namespace ivF1.CommandServer
{
    internal class ivF1FSCCommandProcessor : ivF1AbstractCommandProcessor
    {
        public ivF1FSCCommandProcessor(ivF1 electronic_system) => this.m_electronic_system = electronic_system;
    }
}
