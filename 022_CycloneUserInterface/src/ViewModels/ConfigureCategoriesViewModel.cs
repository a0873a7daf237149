/*
 * Turns a list of operation-primitive/category pairs into an editable category model and back. The
 * constructor collects the distinct non-empty category names into Categories. It also wraps each
 * kept primitive in a PrimitiveCategory, and a missing category becomes "General". AddCategory and
 * Delete, reached through the two commands, edit the category names; Delete first moves every
 * primitive of the current Category back to "General" and then drops the name. Save flattens
 * PrimitiveCategories back into pairs in their current order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common.Business.Operations;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Categories View Model
    /// </summary>
    public class ConfigureCategoriesViewModel : ModelBase
    {
        #region local fields

        /// <summary>
        /// Name of the currently chosen category; Delete acts on this value.
        /// </summary>
        private string _category;
        private PrimitiveCategory _selectedPrimitiveCategory;
        private DelegateCommand _deleteCommand;
        private DelegateCommand<string> _addCategoryCommand;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="primitives"></param>
        public ConfigureCategoriesViewModel(IList<Tuple<OperationPrimitive, string>> primitives)
        {
            // get categories from primitives
            List<string> cats = new List<string>();
            // Collects distinct names: inputs with categories "A", "", "A", "B" give Categories
            // ["A","B"]. The empty one is skipped here even though it becomes "General" below, so
            // "General" appears in Categories only if some input names it explicitly.
            foreach (Tuple<OperationPrimitive, string> primitive in primitives)
            {
                string cat = cats.FirstOrDefault(i => i == primitive.Item2);
                if (cat == null && string.IsNullOrEmpty(primitive.Item2) == false)
                    cats.Add(primitive.Item2);    
            }

            Categories = new ObservableCollection<string>(cats);
            // Selects the first collected name, or null when no input had a category, in which
            // case Delete does nothing.
            Category = Categories.Count > 0 ? Categories.First() : null;

            // create list of primitives
            List<PrimitiveCategory> prims = new List<PrimitiveCategory>();

            foreach (Tuple<OperationPrimitive, string> primitive in primitives)
            {
                // filter out unsaved/null primitives
                if (primitive.Item1 == OperationPrimitive.None || primitive.Item1 == 0 || primitive.Item1 == OperationPrimitive.None)
                    continue;
                prims.Add(new PrimitiveCategory(this, primitive.Item1,
                    string.IsNullOrEmpty(primitive.Item2) ? "General" : primitive.Item2));
            }

            // update category list
            PrimitiveCategories = prims;

        }

        #endregion

        #region Commands

        /// <summary>
        /// Remove command
        /// </summary>
        public ICommand DeleteCommand
        {
            // Created on first read and reused afterwards, so bindings keep the same command
            // instance.
            get { return _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete)); }
        }

        /// <summary>
        /// Add command
        /// </summary>
        public ICommand AddCategoryCommand
        {
            get { return _addCategoryCommand ?? (_addCategoryCommand = new DelegateCommand<string>(AddCategory)); }
        }

        #endregion

        #region ctor and properties

        /// <summary>
        /// All categories 
        /// </summary>
        public ObservableCollection<string> Categories { get; set; }

        /// <summary>
        /// Current category
        /// </summary>
        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                NotifyPropertyChanged("", "Category");
            }
        }

        /// <summary>
        /// All primitives categories
        /// </summary>
        public IList<PrimitiveCategory> PrimitiveCategories { get; set; }

        /// <summary>
        /// Selected operation-primitive category. This is the only one allowed to be changed by the end user.
        /// </summary>
        public PrimitiveCategory SelectedPrimitiveCategory
        {
            get { return _selectedPrimitiveCategory; }
            set
            {
                _selectedPrimitiveCategory = value;
                NotifyPropertyChanged("", "SelectedPrimitiveCategory");
            }
        }

        #endregion

        #region private members

        /// <summary>
        /// Adds a name only when it is non-empty and not already present, so adding "A" twice
        /// leaves one "A". The == comparison is case-sensitive, so "a" and "A" count as different
        /// names.
        /// </summary>
        private void AddCategory(string category)
        {
            if (string.IsNullOrEmpty(category))
                return;

            string cat = Categories.FirstOrDefault(i => i == category);
            if (cat == null)
            {
                Categories.Add(category);
            }
        }

        private void Delete()
        {
            // "General" is the fallback for uncategorised primitives and cannot be removed; null
            // means nothing is selected.
            if (_category != null && _category != "General")
            {
                // Matches are copied with ToList first because the loop below removes from and
                // appends to PrimitiveCategories, which a live query over the same list could not
                // survive.
                List<PrimitiveCategory> prims = PrimitiveCategories.Where(i => i.Category == _category).ToList();
                for (int i = 0; i < prims.Count; i++)
                {
                    PrimitiveCategories.Remove(prims[i]);
                    // Each matched entry is replaced by a new object appended at the end rather
                    // than edited in place, so reassigned primitives move to the end and Save
                    // reports them last.
                    PrimitiveCategories.Add(new PrimitiveCategory(this, prims[i].Primitive, "General"));
                }

                Categories.Remove(_category);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Save current changes to event sender
        /// </summary>
        /// <returns></returns>
        public IList<Tuple<OperationPrimitive, string>> Save()
        {
            // A new list is built on each call, in PrimitiveCategories order.
            List<Tuple<OperationPrimitive, string>> prims = new List<Tuple<OperationPrimitive, string>>();
            foreach (PrimitiveCategory primitiveCategory in PrimitiveCategories)
            {
                prims.Add(new Tuple<OperationPrimitive, string>(primitiveCategory.Primitive, primitiveCategory.Category));
            }

            return prims;
        }

        #endregion
    }

    /// <summary>
    /// A primitive/category pair
    /// </summary>
    public class PrimitiveCategory : ModelBase
    {
        #region Private fields

        private string _category;

        #endregion

        #region ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="primitive"></param>
        /// <param name="category"></param>
        public PrimitiveCategory(ConfigureCategoriesViewModel parent, OperationPrimitive primitive, string category)
        {
            Parent = parent;
            Primitive = primitive;
            Category = category;
        }

        #endregion

        #region public members and properties
        

        /// <summary>
        /// Get parent
        /// </summary>
        public ConfigureCategoriesViewModel Parent { get; }

        /// <summary>
        /// Primitive
        /// </summary>
        public OperationPrimitive Primitive { get; set; }

        /// <summary>
        /// Primitive name
        /// </summary>
        public string Name
        {
            // Display text is produced from the enum member's name by CamelCaseConverter, so it
            // follows any rename of the member.
            get { return CamelCaseConverter.CamelCaseToFullString(Primitive.ToString()); }
        }

        /// <summary>
        /// Category
        /// </summary>
        public string Category
        {
            get { return _category; }
            set
            {
                // Null assignments are ignored and the previous value is kept without a change
                // notification, so a category set once can never become null.
                if (value == null) return;
                _category = value;
                NotifyPropertyChanged("", "Category");
            }
        }

        #endregion
    }
}
