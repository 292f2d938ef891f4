/*
 * Older composite that holds several ModelBase objects in ListModels. The parameterless
 * constructor forwards the number 20 to another constructor.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Config;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using System.Xml.Serialization;
using FarseerPhysics.DebugViews;
using System.Collections.Generic;
using QuareMex.Component;
using QuareMex.Camera2D;

namespace QuareMex.Model
{
    [Obsolete]
    public partial class ModelBaseComposite : ModelBaseCommon, IModelBaseCommon
    {
        public List<ModelBase> ListModels { get; private set; }

        public ModelBaseComposite()
            : this(20)
        {
        }
    }
}
