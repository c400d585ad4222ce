/*
 * Attaches an MVC model binder to a parameter or type: each constructor builds one
 * MvcSpreadModelBinder from an optional group name and a create flag, and GetBinder returns it.
 */
using System;
using System.Web;
using System.Web.Mvc;
using FarPoint.Web.Spread;
using FarPoint.Excel;
namespace FarPoint.Mvc.Spread
{
    public class MvcSpreadAttribute : CustomModelBinderAttribute
    {
        MvcSpreadModelBinder _binder;

        /// <summary>
        /// Same as passing create as false.
        /// </summary>
        public MvcSpreadAttribute(): this(false)
        {
        }
            
        public MvcSpreadAttribute(bool create)
        {
            _binder = new MvcSpreadModelBinder(create);
        }

        public MvcSpreadAttribute(string group): this(group, false)
        {
        }

        public MvcSpreadAttribute(string group, bool create)
        {
            // A null group is rejected here; omitting the group means using a constructor without
            // one.
            if (group == null)
                throw new ArgumentNullException("group");

            _binder = new MvcSpreadModelBinder(group, create);
        }
    
        public override IModelBinder GetBinder()
        {
            // Every call returns the binder built in the constructor, so all bindings through this
            // attribute share one instance.
            return _binder;
        }
    }
}
