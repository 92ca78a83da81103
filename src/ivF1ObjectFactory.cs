/*
 * Supplies the F1 versions of meta-channels and channels to the application framework, creating
 * ivF1MetaChannel and ivF1Channel objects either fresh or as copies of existing ones.
 */
using System.Windows.Forms;
using mutApplication;
using ivKernel;
using WivF1;
using mutKernel;

namespace ivF1
{
    public class ivF1ObjectFactory : mutAppObjectFactory
    {
        public override mutMetaChannel CreateMetaChannel(mutMetaChannel other)
        {
            // The copy overloads cast their argument, so passing a non-F1 object throws
            // InvalidCastException.
            return new ivF1MetaChannel((ivF1MetaChannel)other);
        }

        public override mutMetaChannel CreateMetaChannel(mutProject project)
        {
            ivF1MetaChannel meta = new ivF1MetaChannel();
            meta.Project = project;
            return meta;
        }

        public override mutChannel CreateChannel()
        {
            return new ivF1Channel();
        }

        public override mutChannel CreateChannel(mutChannel channel)
        {
            return new ivF1Channel((ivF1Channel)channel);
        }

        public override mutMetaChannel CreateMetaChannel()
        {
            return new ivF1MetaChannel();
        }
    }

}
