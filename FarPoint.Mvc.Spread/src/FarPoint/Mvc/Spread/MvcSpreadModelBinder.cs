using System.Web.Mvc;
using FarPoint.Web.Spread;

namespace FarPoint.Mvc.Spread
{
    /// <summary>
    /// Binds an action's FpSpread parameter to the spread posted under the parameter's name (as
    /// "group.name" when a group is given); when none was posted, a new spread if create is set, else null.
    /// </summary>
    public class MvcSpreadModelBinder : IModelBinder
    {
        private readonly string _group;
        private readonly bool _create;

        public MvcSpreadModelBinder(bool create)
        {
            _create = create;
        }

        public MvcSpreadModelBinder(string group, bool create)
        {
            _group = group;
            _create = create;
        }

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            string key = _group == null ? bindingContext.ModelName : _group + "." + bindingContext.ModelName;
            ValueProviderResult posted = bindingContext.ValueProvider.GetValue(key);
            if (posted == null && !_create)
            {
                return null;
            }
            FpSpread spread = new FpSpread { ID = bindingContext.ModelName };
            if (posted != null)
            {
                spread.LoadPostData(posted.AttemptedValue);
            }
            return spread;
        }
    }
}
