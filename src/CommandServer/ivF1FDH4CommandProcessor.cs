/*
 * Stores the given ivF1 instance in the field inherited from the abstract processor base, adding
 * no commands of its own.
 */
using ivF1Commands.Entities;

namespace ivF1.CommandServer
{
    internal class ivF1FDH4CommandProcessor : ivF1AbstractCommandProcessor
    {
        public ivF1FDH4CommandProcessor(ivF1 electronic_system)
        {
            m_electronic_system = electronic_system;
        }

    }
}
